/*
 * Serves per-user blog pages: the blog that is displayed belongs to the username in the route,
 * while Edit, Create, Remove and Save act on the signed-in user's own blog. Each action looks up
 * the blog by owner through IBlogService and goes back to Index when none exists. Index in turn
 * redirects to Show when a blog is found. The POST-only actions finish with redirects to Edit,
 * Index or Details.
 */
using System;
using System.Web.Mvc;
using Universum.Infrastructure.Configuration;
using Microsoft.Web.Mvc;
using Universum.Model.Domain.Blogs;
using Universum.Model.Services.Blog;
using Universum.Views.Blogs;

namespace Universum.Controllers
{
    /// <summary>
    /// Every action here requires a signed-in user who is in one of the roles named by this
    /// constant.
    /// </summary>
    [Authorize(Roles = ConstantIdentifiers.ROLE_OF_TEACHER_OR_STUDENT)]
    public class BlogsController : UniversumController
    {
        private IBlogService _Service;

        public BlogsController(IBlogService service, System.Security.Principal.IPrincipal principal)
            : base(principal)
        {
            _Service = service;
        }

        public ActionResult Index()
        {
            var model = new BlogIndexViewModel();

            // Looks up the blog of the username in the route, not the caller's, so opening Index
            // for another user finds that user's blog.
            model.Blog = _Service.GetBlogByOwner(UsernameInRequest);
            model.Username = CurrentUsername;
            model.NavBarModel = new BlogNavBarViewModel();
            model.NavBarModel.ItemsCount = 5;
            model.NavBarModel.OtherBlogs = _Service.GetLatestBlogs(model.NavBarModel.ItemsCount);
            model.NavBarModel.RecentArticles = _Service.GetLatestArticles(model.NavBarModel.ItemsCount);

            ViewData.Model = model;
            // When a blog exists, the navigation model built above is discarded and Show handles
            // the request; Show raises the 0 passed here to page 1.
            if (model.Blog != null)
                return RedirectToAction<BlogsController>(controller => controller.Show(0));
            return View();
        }

        public ActionResult Show(int id)
        {
            var model = new BlogShowViewModel();
            
            model.Username = CurrentUsername;
            model.Blog = _Service.GetBlogByOwner(UsernameInRequest);
            // Returning before the ID is read keeps a missing blog from reaching the count and
            // page queries below.
            if (model.Blog.IsNull()) return RedirectToAction<BlogsController>(c => c.Index());
            model.ArticlesCount = Math.Max(0, _Service.GetBlogArticlesCountFor(model.Blog.ID));
            // The route id is the page number, clamped to at least 1. For example, id 3 gives
            // StartIndex 3, and the service calls below receive 2.
            model.StartIndex = Math.Max(id, 1);
            model.ArticlesPerPage = ConstantIdentifiers.RESULTS_PER_PAGE;

            // The owner gets every article page, while any other viewer goes through the
            // published-only query.
            if (CurrentUsername == UsernameInRequest) model.ArticlesForBlog = _Service.GetBlogArticlesPage(model.Blog.ID, model.StartIndex - 1, model.ArticlesPerPage);
            else model.ArticlesForBlog = _Service.GetPublishedBlogArticlesPage(model.Blog.ID, model.StartIndex - 1, model.ArticlesPerPage);
            
            model.NavBarModel = new BlogNavBarViewModel();
            model.NavBarModel.ItemsCount = 5;
            model.NavBarModel.OtherBlogs = _Service.GetLatestBlogs(model.NavBarModel.ItemsCount);
            model.NavBarModel.RecentArticles = _Service.GetLatestArticles(model.NavBarModel.ItemsCount);
            
            ViewData.Model = model;
            return View("Show");
        }

        public ActionResult Details() {
            var blog = _Service.GetBlogByOwner(UsernameInRequest);
            if (blog.IsNull()) return RedirectToAction<BlogsController>(c => c.Index());
            
            ViewData.Model = blog;
            return View();
        }

        public ActionResult Edit()
        {
            // Uses CurrentUsername rather than the route username, so only the caller's own blog
            // is ever opened for editing.
            var blog = _Service.GetBlogByOwner(CurrentUsername);

            if (blog.IsNotNull()) {
                ViewData.Model = blog;
                return View();
            }

            return RedirectToAction<BlogsController>(controller => controller.Index());
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Create() {
            var blog = _Service.GetBlogByOwner(CurrentUsername);
            
            // Creates a blog only when none exists, so repeated posts do not add a second one; the
            // redirect to Edit happens either way.
            if (blog.IsNull()) _Service.CreateBlog(CurrentUsername);
            
            return RedirectToAction<BlogsController>(controller => controller.Edit());
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Remove() {
            var blog = _Service.GetBlogByOwner(CurrentUsername);

            if (blog.IsNotNull()) {
                _Service.RemoveBlog(blog);
                return RedirectToAction<BlogsController>(c => c.Index());
            }

            return RedirectToAction<BlogsController>(c => c.Index());
        }


        /// <summary>
        /// Input validation is off so that Name and Description may contain markup. Binding
        /// excludes id and owner, and the target is always the signed-in user's stored blog.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post)]
        [ValidateInput(false)]
        public ActionResult Save([Bind(Exclude = "id, owner")]Blog blog)
        {
            var serverSide = _Service.GetBlogByOwner(CurrentUsername);
            if (serverSide.IsNull()) return RedirectToAction<BlogsController>(c => c.Index());
            // Only these two fields are copied onto the stored entity, so none of the other posted
            // values reach persistence.
            serverSide.Description = blog.Description;
            serverSide.Name = blog.Name;
            _Service.SaveOrUpdate(serverSide);
            
            return RedirectToAction<BlogsController>(controller => controller.Details());
        }

        public ActionResult ShowAll() {
            var model = new BlogShowAllViewModel();

            // Lists users who own blogs for the directory page; it is not filtered by the route
            // username.
            model.UsersWithBlogs = _Service.GetUsersWithBlogs();
            ViewData.Model = model;
            return View();
        }
    }
}
