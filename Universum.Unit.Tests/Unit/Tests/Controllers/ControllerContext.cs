using System;
using System.Linq;
using System.Security.Principal;
using System.Web.Mvc;
using System.Web.Routing;
using Moq;
using Universum.Model.Domain;
using Universum.Infrastructure.Persistence;
using Universum.Model.Domain.Blogs;
using Universum.Model.Services;
using Universum.Model.Services.Blog;

namespace Universum.Unit.Tests.Controllers
{
  public abstract class ControllerContext
  {
      /// <summary>
      /// Derived test classes must call this themselves; nothing in this base class invokes it.
      /// </summary>
      protected abstract void EstablishContext();
  }

  /// <summary>
  /// Supplies a mocked principal whose Identity.Name is "blogowner", ready to pass into a
  /// controller.
  /// </summary>
  public class with_user_logged : ControllerContext
  {
      internal IPrincipal Principal { get; set; }
      internal Mock<IPrincipal> PrincipalMock { get; set; }

    protected override void EstablishContext()
    {
      PrincipalMock = arrange_principal_to_return_owner("blogowner");
      Principal = PrincipalMock.Object;
    }

    private static Mock<IPrincipal> arrange_principal_to_return_owner(string owner)
    {
      var principal = new Mock<IPrincipal>();

      // The recursive mock sets up Identity as well, so Identity.Name returns the owner with no
      // separate identity mock.
      principal.SetupGet(p => p.Identity.Name).Returns(owner);

      return principal;
    }

    /// <summary>
    /// A repository that returns the given blogs to any query that matches the owner's blog.
    /// </summary>
    internal static Mock<IRepository> arrange_repository_to_return_values_on(string owner, Func<IQueryable<Blog>> blogs)
    {
      var repository = new Mock<IRepository>();
      repository.Setup(r => r.Query(It.Is<IDomainQuery<Blog>>(query => query.Expression.Compile()(new Blog { Owner = owner }))))
                .Returns(blogs).Verifiable();
      return repository;
    }

    /// <summary>
    /// Gives the controller the request's route, with the logged user's name as its username.
    /// </summary>
    internal T requested_by_owner<T>(T controller) where T : Controller
    {
      var routeData = new RouteData();
      routeData.Values["username"] = Principal.Identity.Name;
      controller.ControllerContext = new System.Web.Mvc.ControllerContext { RouteData = routeData };
      return controller;
    }
  }

  public class with_user_logged_and_blog : with_user_logged
  {
    /// <summary>
    /// Both are set by EstablishContext: a repository that holds one blog of the logged user.
    /// </summary>
    public Mock<IRepository> RepositoryMock;
    public IRepository Repository;

    protected override void EstablishContext()
    {
      base.EstablishContext();
      var blog = new Blog { ID = Guid.NewGuid(), Owner = Principal.Identity.Name };
      RepositoryMock = arrange_repository_to_return_values_on(blog.Owner, () => new[] { blog }.AsQueryable());
      Repository = RepositoryMock.Object;
    }
  }
}
