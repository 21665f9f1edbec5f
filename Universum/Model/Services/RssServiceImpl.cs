/*
 * Builds an RSS 2.0 feed as an XML string. The channel has a fixed title, link and description, a
 * ttl of 120, the current user's name, UTC build dates and one item per recent published article.
 * GenerateRssContent creates the document first, and AddItems then appends the items to the
 * channel element, which it looks up by name after construction.
 */
using Universum.Controllers;
using Universum.Infrastructure.Configuration;
using System;
using System.Linq;
using System.Security.Principal;
using System.Xml.Linq;

using Universum.Infrastructure.Persistence;
using Universum.Model.Domain;
using Universum.Model.Domain.Blogs;
using Universum.Model.Services.Blog;

namespace Universum.Model.Services
{
    public class RssServiceImpl : IRssService
    {
        IPrincipal _Principal;
        IRepository _Repository;

        public RssServiceImpl(IPrincipal principal, IRepository repository)
        {
            _Principal = principal;
            _Repository = repository;
        }

        public string GenerateRssContent()
        {
            // Both dates use the "r" format, the RFC 1123 form, taken from the local clock
            // converted to UTC.
            XDocument xdoc = new XDocument(
                                new XDeclaration("1.0", "utf-8", null),
                                    new XElement("rss",
                                        new XAttribute("version", "2.0"),

                                        new XElement("channel",
                                            new XElement("title", "Universum publications"),
                                            new XElement("link", @"Rss/Content"),

                                            new XElement("description",
                                                "Universum is a community of students and teacher that wants only\r\nto share knowledge"),

                                            new XElement("ttl", "120"),
                                            new XElement("name", "Universum"),
                                            new XElement("user", _Principal.Identity.Name),

                                            new XElement("pubDate", DateTime.Now.ToUniversalTime().ToString("r")),
                                            new XElement("lastBuildDate", DateTime.Now.ToUniversalTime().ToString("r")),

                                            new XElement("webMaster", "webmaster@universum.example")
                                        )
                                    )
                                );

            AddItems(xdoc.Element("rss").Element("channel"));

            return xdoc.ToString();
        }

        void AddItems(XElement element)
        {
            // Selects only articles whose Publish time has passed, newest Created first, at most
            // 25. If there are none, the channel has no items.
            var articles = _Repository.Query<Article>().Where(it => it.Publish <= DateTime.Now)
                                                            .OrderByDescending(it => it.Created)
                                                            .Take(25).ToList();
            articles.ForEach(it => element.Add(GetItem(it)));
        }

        XElement GetItem(Article it)
        {
            // Each item carries the article's title, its text as description, and an empty link
            // element.
            return 
                new XElement("item",
                                new XElement("title", it.Title),
                                new XElement("description", it.Text),
                                new XElement("link", null)

                            );
        }
    }
}
