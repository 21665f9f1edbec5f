/*
 * Tests the blog view against the inherited fixture of one blog with 100 mocked articles. The
 * first test checks the repository mock alone. The second test calls BlogsController.Show for the
 * first page, then checks the pagination values on the returned BlogShowViewModel and that the
 * repository setups were used.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Universum.Infrastructure.Persistence.Queries.Blog;
using Universum.Model.Domain.Blogs;
using Universum.Unit.Tests;
using System;
using System.Linq;
using System.Web.Mvc;
using Universum.Model.Services.Blog;
using Universum.Controllers;

namespace Universum.Unit.Tests.Controllers.BlogsControllerBehaviours
{
   [TestClass]
    public class When_requesting_blog_item : with_user_logged_and_blog_with_100_posts
    {
        public When_requesting_blog_item() { }
        [TestInitialize]
        public void establishes_context()
        {
            base.EstablishContext();
        }

        [TestMethod]
        public void should_read_100_ITEMS_from_repository()
        {
            // A random blog id still returns all 100 articles, because the fixture's query setup
            // matches any query.
            var actual = this.Repository.Query<BlogArticle>(new BlogArticleByBlogId(Guid.NewGuid()));

            actual.Count().should_be_equal_to(100);
        }

        [TestMethod]
        public void should_create_pagination_for_specified_index()
        {
            IBlogService blogs = new BlogServiceImpl(Repository);
            // The controller is wrapped by the inherited requested_by_owner before use.
            var controller = requested_by_owner(new BlogsController(blogs, Principal));
                        
            var actual = controller.Show(0);

            // VerifyAll fails unless Show went through both the blog lookup and the article query
            // arranged in the fixture.
            RepositoryMock.VerifyAll();
            actual.should_not_be_null();
            actual.should_be_of_type<ViewResult>();
            var model = actual.Cast<ViewResult>().ViewData.Model;
            model.should_not_be_null();
            model.should_be_of_type<Universum.Views.Blogs.BlogShowViewModel>();
            var instance = model.Cast<Universum.Views.Blogs.BlogShowViewModel>();

            // 100 articles at 10 per page gives 10 pages; Show makes the 1-based page number at least 1.
            instance.ArticlesPerPage.should_be_equal_to(10);
            instance.StartIndex.should_be_equal_to(1);
            instance.ArticlesCount.should_be_equal_to(100);
        }
    }
}
