/*
 * Serves blog articles to signed-in users. It shows an article by slug with its comments, and lets
 * the article's owner create, edit and remove it. Create and Edit bind only Publish, Text and
 * Title from the posted form, rebuild the slug from the title, save through the article service
 * and redirect to Show with that slug. Ownership is checked by comparing the article's Username
 * with the current user name, on the edit form and on each post that changes the article. Show
 * puts the article's id, slug and title in its view data under the ARTICLE_* keys, and SaveComment
 * reads the slug and title back from the posted form.
 */
using System;
using System.Linq;
using System.Text;
using System.Web.Security;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using Microsoft.Web.Mvc;

using Universum.Infrastructure.Configuration;
using Universum.Infrastructure.Utils;
using Universum.Model.Domain;
using Universum.Model.Domain.Blogs;
using Universum.Model.Services;
using Universum.Model.Services.Blog;
using Universum.Views.BlogArticle;

namespace Universum.Controllers
{   
    [Authorize(Roles = "teacher,student")]
    public class BlogArticleController : UniversumController
    {
        IBlogArticleService _Service;

        public BlogArticleController(IPrincipal principal, IBlogArticleService service) : base(principal)
        {
            _Service = service;
        }

        public ActionResult Details(Guid id)
        {
            BlogArticle article = _Service.GetArticleById(id);

            ViewData.Model = article;
            return View();
        }

        public ActionResult Create()
        {
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post), ValidateInput(false)]
        public ActionResult Create(FormCollection collection)
        {
            try
            {
                BlogArticle article = _Service.Create();

                // Only these three properties are copied from the form, so any other posted field,
                // such as an ID or Username, is ignored. The names come from lambdas, so they
                // follow property renames.
                UpdateModel(article, new[] { MemberUtil<BlogArticle>.MemberName(a => a.Publish),
                                             MemberUtil<BlogArticle>.MemberName(a => a.Text),
                                             MemberUtil<BlogArticle>.MemberName(a => a.Title)
                                        }, 
                                        collection.ToValueProvider());

                // The slug is derived after binding because it comes from the Title that was just
                // bound.
                article.Slug = StructureMap.ObjectFactory.GetInstance<IFriendlyUrlService>().CreateSlugFrom(article.Title);

                _Service.SaveOrUpdate(article);
                return this.RedirectToAction<BlogArticleController>(c => c.Show(article.Slug));
            }
            catch
            {
                // Any exception while creating, binding, slugging or saving re-renders the Create
                // form instead of redirecting.
                return View();
            }
        }

        public ActionResult Edit(Guid id)
        {
            BlogArticle article = _Service.GetArticleById(id);

            if (!CurrentUsername.Equals(article.Username))
                return this.RedirectToAction<BlogArticleController>(c => c.Create());

            ViewData.Model = article;
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post), ValidateInput(false)]
        public ActionResult Edit(Guid id, FormCollection collection)
        {
            try
            {
                BlogArticle article = _Service.GetArticleById(id);

                // The check is repeated on the post because the form can be submitted without
                // first loading the edit page.
                if (!CurrentUsername.Equals(article.Username))
                    return this.RedirectToAction<BlogArticleController>(c => c.Create());

                UpdateModel(article, new[] { MemberUtil<BlogArticle>.MemberName(a => a.Publish),
                                             MemberUtil<BlogArticle>.MemberName(a => a.Text),
                                             MemberUtil<BlogArticle>.MemberName(a => a.Title)
                                            },
                                            collection.ToValueProvider());

                // Because the slug is regenerated, a changed title also changes the article's Show
                // address.
                article.Slug = StructureMap.ObjectFactory.GetInstance<IFriendlyUrlService>().CreateSlugFrom(article.Title);

                _Service.SaveOrUpdate(article);

                return this.RedirectToAction<BlogArticleController>(controller => controller.Show(article.Slug));
            }
            catch
            {
                return View();
            }
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Remove(Guid id)
        {
            BlogArticle article = _Service.GetArticleById(id);

            // Only the owner's request deletes. Any other user is still sent to the blogs index,
            // and nothing is removed.
            if (article.Username.Equals(CurrentUsername))
                _Service.RemoveArticleById(id);

            return this.RedirectToAction<BlogsController>(controller => controller.Index());
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult SaveComment(BlogCommentArticle comment, FormCollection extras)
        {
            // These fields are set here and overwrite whatever the binder filled in from the form.
            comment.ID = Guid.NewGuid();
            comment.Created = comment.Publish = DateTime.Now;
            comment.Title = "Reply to " + extras[ARTICLE_TITLE];
            // Example: if ID.ToInt() gives 42 and the posted article title is "Intro", the text
            // "42-Reply to Intro" is passed through AsSlug.
            comment.Slug = new StringBuilder(comment.ID.ToInt().ToString())
                                .Append('-').Append(comment.Title).ToString().AsSlug();
            comment.Username = CurrentUsername;
            string slug = extras[ARTICLE_SLUG];

            // An empty comment is not saved, but the user still lands back on the article.
            if (comment.Text.IsNullOrEmpty())
                return this.RedirectToAction<BlogArticleController>(c => c.Show(slug));

            _Service.SaveComment(comment);
            return this.RedirectToAction<BlogArticleController>(c => c.Show(slug));
        }

        /// <summary>
        /// These keys tie Show, which puts the values in its view data, to SaveComment, which reads
        /// the slug and title from the posted form under the same names.
        /// </summary>
        public static readonly string ARTICLE_ID = "article-id";
        public static readonly string ARTICLE_SLUG = "article-slug";
        public static readonly string ARTICLE_TITLE = "article-title";

        public ActionResult Show(string id)
        {
            BlogArticle article = _Service.GetArticleBySlug(id);
            // The id here is a slug, not a Guid. An unknown slug redirects to the not-found page.
            if (article == null) return RedirectToAction<ErrorController>(it => it.FileNotFound());

            BlogArticleShowViewModel showViewModel = new BlogArticleShowViewModel();

            showViewModel.ViewData = new ViewDataDictionary();
            showViewModel.ViewData.Add(ARTICLE_ID, article.ID);
            showViewModel.ViewData.Add(ARTICLE_SLUG, article.Slug);
            showViewModel.ViewData.Add(ARTICLE_TITLE, article.Title);

            showViewModel.Article = article;
            // The placeholder comment gets a fresh ID for the form, and SaveComment assigns a new
            // one again when the form is posted.
            showViewModel.NextComment = new BlogCommentArticle() { ID = Guid.NewGuid() };
            showViewModel.Comments = _Service.GetCommentsByArticleId(article.ID);

            ViewData.Model = showViewModel;
            return View();
        }
    }
}
