using Microsoft.VisualStudio.TestTools.UnitTesting;
using Universum.Model.Services.Blog;
using Universum.Tests;
using Universum.Tests.Bootstrap;
using Universum.Model.Domain.Blogs;

namespace Universum.Unit.Tests.Controllers.BlogsControllerBehaviours
{
    /// <summary>
    /// Context whose repository is meant to hold one blog with 100 articles; the paging tests read
    /// the count of 100 from it.
    /// </summary>
    public class with_user_logged_and_blog_with_100_posts : with_user_logged
    {
        public Moq.Mock<Infrastructure.Persistence.IRepository> RepositoryMock;
        public Infrastructure.Persistence.IRepository Repository;

        public with_user_logged_and_blog_with_100_posts()
        {
        }
    }
}
