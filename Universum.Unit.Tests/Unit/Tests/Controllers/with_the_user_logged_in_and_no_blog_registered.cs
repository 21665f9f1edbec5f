/*
 * Extends the logged-in context with a repository mock that returns an empty set of blogs for the
 * current user. EstablishContext first runs the base setup, then reads the user name from the
 * Principal, then builds the mock keyed on that name.
 */
using System;
using System.Linq;
using System.Security.Principal;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using Universum.Infrastructure.Persistence;
using Universum.Model.Domain.Blogs;
using Universum.Tests;
using Universum.Tests.Bootstrap;

namespace Universum.Unit.Tests.Controllers
{
    public class with_the_user_logged_in_and_no_blog_registered : with_user_logged
    {
        string _owner;
        internal Infrastructure.Persistence.IRepository Repository { get; set; }
        internal Mock<IRepository> RepositoryMock { get; set; }

        static Func<IQueryable<Blog>> an_empty_set_of_blogs =
            () => new Blog[0].AsQueryable();

        public with_the_user_logged_in_and_no_blog_registered()
        { }

        private void AsContext()
        {
            RepositoryMock = arrange_repository_to_return_values_on(
                                    _owner,
                                    () => new Blog[0].AsQueryable());

            Repository = RepositoryMock.Object;
        }

        protected override void EstablishContext()
        {
            base.EstablishContext();

            // This must follow the base setup, because Principal is available only after the base
            // setup runs. AsContext then uses the name stored here.
            _owner = Principal.Identity.Name;

            AsContext();
        }
    }
}
