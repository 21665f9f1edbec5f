/*
 * Checks that the StructureMap container, set up by the application's bootstrap before each test,
 * resolves the unit-of-work interface to the Db4o implementation.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Universum;
using StructureMap;
using Universum.Infrastructure.Persistence;

namespace Universum.Integration.Tests.Bootstrap {

    [TestClass]
    public class With_structuremap_bootstrap_context {

        [TestInitialize]
        public void context() {
            global::Universum.Bootstrap.BootstrapStructureMap();
        }

    }

    [TestClass]
    public class BootstrapTests : With_structuremap_bootstrap_context {

        /// <summary>
        /// Copies the StructureMap config file into the test run folder before this test runs.
        /// </summary>
        [TestMethod, DeploymentItem(@"D:\_2009_\Universum\trunk\Proiect\Tests\Integration\Universum.Integration.Tests\StructureMap.config.xml")]
        public void should_return_a_Db4oUnitOfWork() {
            var unitOfWork = ObjectFactory.GetInstance<IUnitOfWork>();

            unitOfWork.should_be_of_type<Db4oUnitOfWork>();
        }
    }
}
