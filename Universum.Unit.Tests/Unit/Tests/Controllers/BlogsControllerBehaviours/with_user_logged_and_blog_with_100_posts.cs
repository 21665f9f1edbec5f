/*
 * Extends the logged-in context with a blog owned by the current user and 100 articles in that
 * blog. It then replaces the repository with a Moq mock that returns the blog for the owner and
 * returns the articles for any article query. Derived tests call EstablishContext, then use
 * Repository and check RepositoryMock.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using Universum.Model.Domain;
using Universum.Model.Services.Blog;
using Universum.Tests;
using Universum.Tests.Bootstrap;
using Universum.Model.Domain.Blogs;

namespace Universum.Unit.Tests.Controllers.BlogsControllerBehaviours
{
    public class with_user_logged_and_blog_with_100_posts : with_user_logged
    {
        public Moq.Mock<Infrastructure.Persistence.IRepository> RepositoryMock;
        public Infrastructure.Persistence.IRepository Repository;

        public with_user_logged_and_blog_with_100_posts()
        {
        }

        protected override void EstablishContext()
        {
            base.EstablishContext();
            var blog = new Blog { ID = Guid.NewGuid(), Owner = Principal.Identity.Name };
            // Publish dates step back one day per index, so article 0 is published now and article
            // 99 was published 99 days earlier.
            var articles = Enumerable.Range(0, 100)
                .Select(index => new BlogArticle { ID = Guid.NewGuid(), BlogId = blog.ID, Publish = DateTime.Now.AddDays(-index) })
                .ToList();
            RepositoryMock = arrange_repository_to_return_values_on(blog.Owner, () => new[] { blog }.AsQueryable());
            // It.IsAny matches every article query, whatever blog id it carries. Because Returns
            // is given a lambda, each call produces a new IQueryable over the same list.
            RepositoryMock.Setup(r => r.Query(It.IsAny<IDomainQuery<BlogArticle>>())).Returns(() => articles.AsQueryable()).Verifiable();
            Repository = RepositoryMock.Object;
        }
    }
}
