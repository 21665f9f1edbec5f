using System;
using System.Collections.Generic;
using System.Linq;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries.Blog;
using Universum.Model.Domain.Blogs;

namespace Universum.Model.Services.Blog
{
    /// <summary>
    /// Manages blogs and the paging of their articles. A blog is found by its owner's username;
    /// a user has at most one blog.
    /// </summary>
    public class BlogServiceImpl : IBlogService
    {
        //service dependencies
        private IRepository _Repository;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="repository"></param>
        public BlogServiceImpl(IRepository repository)
        {
            this._Repository = repository;
        }

        /// <summary>
        /// Returns null when the owner has no blog.
        /// </summary>
        public Domain.Blogs.Blog GetBlogByOwner(string owner)
        {
            return _Repository.Query<Domain.Blogs.Blog>(new BlogByOwner(owner)).FirstOrDefault();
        }

        /// <summary>
        /// Stores and returns a new, unnamed blog for the owner.
        /// </summary>
        public Domain.Blogs.Blog CreateBlog(string owner)
        {
            var blog = new Domain.Blogs.Blog
                           {
                               ID = Guid.NewGuid(),
                               Owner = owner
                           };
            _Repository.SaveOrUpdate(blog);
            return blog;
        }

        public void SaveOrUpdate(Domain.Blogs.Blog blog)
        {
            _Repository.SaveOrUpdate(blog);
        }

        /// <summary>
        /// The blog's articles are removed before the blog, so none is left pointing at a missing
        /// blog.
        /// </summary>
        public void RemoveBlog(Domain.Blogs.Blog blog)
        {
            if (blog == null) return;

            var articles = ArticlesOf(blog.ID).ToList();
            foreach (var article in articles)
            {
                _Repository.Remove(article);
            }
            _Repository.Remove(blog);
        }

        public int GetBlogArticlesCountFor(Guid guid)
        {
            return ArticlesOf(guid).Count();
        }

        /// <summary>
        /// pageIndex is a zero-based page number: page 2 with 10 per page skips 20 articles.
        /// Newest first.
        /// </summary>
        public IList<BlogArticle> GetBlogArticlesPage(Guid guid, int pageIndex, int articlesPerPage)
        {
            return Page(ArticlesOf(guid), pageIndex, articlesPerPage);
        }

        /// <summary>
        /// As GetBlogArticlesPage, over the articles whose Publish date has come.
        /// </summary>
        public IList<BlogArticle> GetPublishedBlogArticlesPage(Guid guid, int pageIndex, int articlesPerPage)
        {
            var now = DateTime.Now;
            return Page(ArticlesOf(guid).Where(it => it.Publish <= now), pageIndex, articlesPerPage);
        }

        /// <summary>
        /// Blogs carry no date, so the last count blogs stored are taken, the most recently stored
        /// first.
        /// </summary>
        public List<Domain.Blogs.Blog> GetLatestBlogs(int count)
        {
            var all = _Repository.Query<Domain.Blogs.Blog>().ToList();
            all.Reverse();
            return all.Take(Math.Max(0, count)).ToList();
        }

        /// <summary>
        /// The count most recently published articles of all blogs, newest first.
        /// </summary>
        public List<BlogArticle> GetLatestArticles(int count)
        {
            var now = DateTime.Now;
            return _Repository.Query<BlogArticle>().ToList()
                .Where(it => it.Publish <= now)
                .OrderByDescending(it => it.Publish)
                .Take(Math.Max(0, count))
                .ToList();
        }

        /// <summary>
        /// The distinct owners of stored blogs, in alphabetical order.
        /// </summary>
        public List<string> GetUsersWithBlogs()
        {
            return _Repository.Query<Domain.Blogs.Blog>().ToList()
                .Select(it => it.Owner)
                .Where(it => !StringExtensions.IsNullOrEmpty(it))
                .Distinct()
                .OrderBy(it => it)
                .ToList();
        }

        private IEnumerable<BlogArticle> ArticlesOf(Guid blogId)
        {
            return _Repository.Query<BlogArticle>(new BlogArticleByBlogId(blogId)).ToList();
        }

        /// <summary>
        /// Orders newest first before paging, so the order holds across pages. A negative page
        /// index reads as the first page.
        /// </summary>
        private static IList<BlogArticle> Page(IEnumerable<BlogArticle> articles, int pageIndex, int articlesPerPage)
        {
            return articles
                .OrderByDescending(it => it.Publish)
                .ThenByDescending(it => it.Created)
                .Skip(Math.Max(0, pageIndex) * Math.Max(0, articlesPerPage))
                .Take(Math.Max(0, articlesPerPage))
                .ToList();
        }
    }
}
