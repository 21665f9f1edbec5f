using System.Security.Principal;
using Moq;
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
  }

  public class with_user_logged_and_blog : with_user_logged
  {
    /// <summary>
    /// Neither field is assigned here, so Repository stays null unless a derived class sets it.
    /// </summary>
    public Mock<IRepository> RepositoryMock;
    public IRepository Repository;
  }
}
