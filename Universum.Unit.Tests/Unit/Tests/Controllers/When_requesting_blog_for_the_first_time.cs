/*
 * Checks that BlogsController.Index, called for a user who has no blog, returns a
 * BlogIndexViewModel with a null Blog and the user's name. The inherited context arranges an empty
 * blog set for that user. After the action runs, both the principal mock and the repository mock
 * are verified.
 */
using System;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Universum.Controllers;
using Universum.Infrastructure.Persistence;
using Universum.Model.Domain.Blogs;
using Universum.Model.Services.Blog;
using Universum.Tests;
using Universum.Views.Blogs;

namespace Universum.Unit.Tests.Controllers
{   
    [TestClass]
    public class When_requesting_blog_for_the_first_time : with_the_user_logged_in_and_no_blog_registered
    {
        /// <summary>
        /// This only matches if the inherited context's Principal.Identity.Name is "blogowner"; the
        /// username check below depends on it.
        /// </summary>
        const String owner = "blogowner";
        public When_requesting_blog_for_the_first_time() { }
        [TestInitialize]
        public void re_establish_context()
        {
            base.EstablishContext();
        }

        [TestMethod]
        public void should_return_the_blogindexviewmodel_without_a_blog()
        {
            IBlogService blogs = new BlogServiceImpl(Repository);
            var controller = requested_by_owner(new BlogsController(blogs, Principal));
         
            var result = (ViewResult)controller.Index();

            result.ViewData.Model.should_be_of_type<BlogIndexViewModel>();
            var blogModel = (result.ViewData.Model as BlogIndexViewModel);
            blogModel.should_not_be_null();
            blogModel.Blog.should_be_null();
            blogModel.Username.should_be_equal_to(owner);

            // Both verifications fail unless Index read the user's identity and queried blogs
            // through the arranged repository.
            PrincipalMock.VerifyAll();
            RepositoryMock.VerifyAll();
        }
    }
}
