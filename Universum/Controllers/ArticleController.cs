/*
 * Handles listing, viewing, creating, editing and removing Article entities, each scoped to a
 * username and a slug. Lookups go through repository query objects; when the route carries no
 * username, the signed-in user's name is used. Create and Edit copy only a fixed whitelist of form
 * fields onto the article, rebuild the slug from the title, and then save. Any exception in those
 * two post actions returns the form view with no model.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Principal;
using System.Web.Mvc;
using Microsoft.Web.Mvc;
using Universum.Infrastructure.Configuration;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries;
using Universum.Infrastructure.Utils;
using Universum.Model.Domain;
using Universum.Model.Services;

namespace Universum.Controllers
{
    /// <summary>
    /// Controller responsability for making available actions related to <see cref="Article"/> entity.
    /// </summary>
    [HandleError]
    public class ArticleController : UniversumController
    {
        #region NonPublicMembers

        #region Fields

        /// <summary>
        /// Property names that UpdateModel may bind from the request: Slug, Title, Text, Publish
        /// and Created. Members outside this list, such as Username, are never set from posted form
        /// values. Built once in the constructor.
        /// </summary>
        private readonly string[] _whitelist;

        #endregion Fields

        #region Properties

        private IRepository Repository { get; set; }

        public IFriendlyUrlService SlugService { get; set; } 

        #endregion Properties

        #region Methods

        /// <summary>
        /// Finds an article by slug for the user named in the route, or for the signed-in user when
        /// that route value is empty. SingleOrDefault gives null when nothing matches and throws
        /// when more than one article matches.
        /// </summary>
        private Article GetArticleBasedOnItsSlugAndCurrentUser(string slug)
        {
            var username = RouteData.Values[ConstantIdentifiers.ROUTE_USERNAME_KEY].ToString();
            Article article;
            if (String.IsNullOrEmpty(username))
                article = Repository.Query(new ArticleByUsernameAndSlug(CurrentUser.Identity.Name, slug)).SingleOrDefault();
            else
                article = Repository.Query(new ArticleByUsernameAndSlug(username, slug)).SingleOrDefault();
            return article; 
        }

        /// <summary>
        /// Always scoped to the signed-in user, so Edit and Remove can only reach that user's own
        /// articles, whatever username the route carries.
        /// </summary>
        private Article GetArticleOfCurrentUserBasedOnItsSlug(string slug)
        {
            return Repository.Query(new ArticleByUsernameAndSlug(CurrentUser.Identity.Name, slug)).SingleOrDefault();
        }

        /// <summary>
        /// Matches on slug alone, across every user.
        /// </summary>
        private Article GetArticleBasedOnItsSlug(string slug)
        {
            return Repository.Query(new ArticleBySlug(slug)).SingleOrDefault();
        }

        private void UpdateDomain(Article article)
        {
            // Copies request values onto the article, limited to the whitelisted member names.
            UpdateModel(article, _whitelist);
        }

        #endregion Methods

        #endregion NonPublicMembers

        #region Public Members

        #region Methods

        #region Index

        public ActionResult Index()
        {
            // A missing route key and an empty value are treated the same way: both list the
            // signed-in user's articles. For example, a route username of "someuser" lists that
            // user's articles instead.
            string username = this.RouteData.Values.ContainsKey(ConstantIdentifiers.ROUTE_USERNAME_KEY) ? this.RouteData.Values[ConstantIdentifiers.ROUTE_USERNAME_KEY].ToString() : null;
            if (String.IsNullOrEmpty(username))
                ViewData.Model = Repository.Query(new ArticleByUsername(CurrentUser.Identity.Name)).ToList();
            else
                ViewData.Model = Repository.Query(new ArticleByUsername(username)).ToList();
            return View();
        }

        #endregion Index

        #region Details

         public ActionResult Details(string id)
        {
            // The model can be null when no article matches the slug.
            Article article = GetArticleBasedOnItsSlugAndCurrentUser(id); 
            ViewData.Model = article;
            return View();
        }

        #endregion Details

        #region Create

        [Authorize]
        public ActionResult Create()
        {
            return View();
        }

        [Authorize]
        [AcceptVerbs(HttpVerbs.Post)]
        [ValidateInput(false)]
        public ActionResult Create(FormCollection collection)
        {
            try
            {
                var article = new Article();
                // Username is set from the principal before binding, and it is not in the
                // whitelist, so the form cannot change the owner.
                article.Username = CurrentUser.Identity.Name; 
                UpdateDomain(article);
                // The slug is recomputed from the bound Title, which overwrites any Slug value
                // that was posted.
                article.Slug = SlugService.CreateSlugFrom(article.Title);
                if (!ValidateArticle(article).IsValid) return View();
                Repository.SaveOrUpdate(article);
                return this.RedirectToAction<ArticleController>(_ => _.Index());
            }
            catch
            {
                // Any failure, including a binding or repository error, shows the empty form
                // again.
                return View(); 
            }           
        }

        #endregion Create

        #region Edit

        [Authorize]
        public ActionResult Edit(string id)
        {
            Article article = GetArticleOfCurrentUserBasedOnItsSlug(id);
            ViewData.Model = article;
            return View();
        }

        [Authorize]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Remove(string id)
        {
            // Uses the current-user lookup, so a slug belonging to another user's article is not
            // found here.
            Article article = GetArticleOfCurrentUserBasedOnItsSlug(id);
            Repository.Remove(article);
            return this.RedirectToAction<ArticleController>(_ => _.Index()); 
        }

        [Authorize]
        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Edit(string id, FormCollection collection)
        {
            try
            {
                Article article = GetArticleOfCurrentUserBasedOnItsSlug(id);
                UpdateDomain(article);
                // Changing the title on edit changes the slug, so the article's URL changes as
                // well.
                article.Slug = SlugService.CreateSlugFrom(article.Title);
                Repository.SaveOrUpdate(article);
                return this.RedirectToAction<ArticleController>(_ => _.Index());
            }
            catch
            {
                return View();
            }
        }

        #endregion Edit

        #endregion Methods

        #region Constructors

        /// <summary>
        /// The principal goes to the base class, which exposes it as CurrentUser. The whitelist
        /// names are taken from lambda expressions through MemberUtil instead of string literals.
        /// </summary>
        public ArticleController(IRepository repository, IPrincipal currentUser, IFriendlyUrlService slugService)
            : base(currentUser)
        {
            this.Repository = repository;
            this.SlugService = slugService;
            _whitelist = new[]
            {
            MemberUtil<Article>.MemberName(a=>a.Slug),
                MemberUtil<Article>.MemberName(a => a.Title),
                MemberUtil<Article>.MemberName(a => a.Text),
                MemberUtil<Article>.MemberName(a => a.Publish),
                MemberUtil<Article>.MemberName(a => a.Created)
        };
        }

        #endregion Constructors

        #endregion Public Members
    }
}
