/*
 * Tests BlogsController over a BlogServiceImpl that wraps the mocked repository from the
 * with_user_logged_and_blog context. That repository holds one blog owned by the logged user.
 * TestInitialize rebuilds the context before each test. requested_by_owner then puts the user's
 * name into the route as username before any action is called. Index is expected to redirect to
 * Blogs/Show with id 0. Show(0) is expected to give a view model for page 1 with no articles.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using Universum.Controllers;
using Universum.Infrastructure.Persistence;
using Universum.Model.Domain.Blogs;
using Universum.Model.Services.Blog;
using Universum.Views.Blogs;

namespace Universum.Unit.Tests.Controllers.BlogsControllerBehaviours
{
  [TestClass]
  public class When_requesting_blog_and_it_exists : with_user_logged_and_blog
  {
    [TestInitialize]
    public void establishes_context()
    {
      // Running this before each test gives every test its own Principal, Repository and
      // RepositoryMock, so tests share no mock state.
      EstablishContext();
    }

    [TestMethod]
    public void should_redirect_index_to_show()
    {
      // The context's repository holds the owner's blog.
      var blogService = new BlogServiceImpl(Repository);
      var blogsController = requested_by_owner(new BlogsController(blogService, Principal));

      var redirectResult = blogsController.Index();

      redirectResult.should_be_of_type<RedirectToRouteResult>();
      redirectResult.Cast<RedirectToRouteResult>().should_not_be_null();
      redirectResult.Cast<RedirectToRouteResult>().RouteValues["controller"].should_be_equal_to("Blogs");
      redirectResult.Cast<RedirectToRouteResult>().RouteValues["action"].should_be_equal_to("Show");
      redirectResult.Cast<RedirectToRouteResult>().RouteValues["id"].should_be_equal_to(0);
    }

    [TestMethod]
    public void should_show_the_first_RESULTS_PER_PAGE_blogArticles()
    {
      var blogService = new BlogServiceImpl(Repository);
      var blogsController = requested_by_owner(new BlogsController(blogService, Principal));

      // Show makes the 1-based page number at least 1, so page 0 is shown as page 1.
      var showResult = blogsController.Show(0);

      showResult.should_be_of_type<ViewResult>();
      showResult.Cast<ViewResult>().ViewData.Model.should_not_be_null();
      showResult.Cast<ViewResult>().ViewData.Model.should_be_of_type<BlogShowViewModel>();
      var viewModel = showResult.Cast<ViewResult>().ViewData.Model.Cast<BlogShowViewModel>();
      // Expects 0 articles in total, with the page size fixed at 10, on page 1.
      viewModel.ArticlesCount.should_be_equal_to(0);
      viewModel.ArticlesPerPage.should_be_equal_to(10);
      viewModel.StartIndex.should_be_equal_to(1);
    }
  }
}
