/*
 * Checks that the StructureMap bootstrap maps IUnitOfWork to Db4oUnitOfWork. The base class
 * constructor runs the bootstrap when the test class is built, so it happens before the test
 * method runs.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using StructureMap;
using Universum.Infrastructure.Persistence;
using Universum.Model.Services.Blog;
using Universum.Views.Blogs;

namespace Universum.Tests.Bootstrap
{
    public class With_structuremap_bootstrap_context
    {
        public With_structuremap_bootstrap_context()
        {
      Universum.Bootstrap.BootstrapStructureMap();
        }
    }

  [TestClass]
  public class BootstrapTests : With_structuremap_bootstrap_context
  {
    [TestMethod]
    public void should_return_a_Db4oUnitOfWork()
    {
      // ObjectFactory is the static container that the bootstrap configured, so this resolution
      // depends on the constructor having run.
      ObjectFactory.GetInstance<IUnitOfWork>().should_be_of_type<Db4oUnitOfWork>();
    }
  }
}
