/*
 * Runs the inherited logged-in-user-with-a-blog context before each test. It also holds a factory
 * that builds a new BlogArticle with an empty BlogId on every call. The class declares no test
 * methods.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using Universum.Infrastructure.Persistence;
using Universum.Model.Domain.Blogs;
using Universum.Tests;
using Universum.Tests.Bootstrap;

namespace Universum.Unit.Tests.Controllers.BlogArticleBehaviour
{
    [TestClass]
    public class When_creating_a_new_blogArticle : with_user_logged_and_blog
    {
        public When_creating_a_new_blogArticle() { }
        [TestInitialize]
        public void establishes_context()
        {
            base.EstablishContext();
        }

        static Func<BlogArticle> given_an_empty_article =
            () => new BlogArticle() { BlogId = Guid.Empty };
    }
}
