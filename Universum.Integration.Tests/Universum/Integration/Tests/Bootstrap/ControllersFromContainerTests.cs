using System.Linq;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using StructureMap;
using Universum.Controllers;
using Universum.Integration.Tests.Site;

namespace Universum.Integration.Tests.Bootstrap {

    [TestClass]
    public class ControllersFromContainerTests : With_site_context {

        /// <summary>
        /// Every controller of the site is built by the container, as StructureMapControllerFactory
        /// asks for it, so a service that no registry maps fails here.
        /// </summary>
        [TestMethod]
        public void should_build_every_controller_of_the_site() {
            log_on("popescu");
            var controllerTypes = typeof(UniversumController).Assembly.GetTypes()
                .Where(type => type.Namespace == "Universum.Controllers" && typeof(IController).IsAssignableFrom(type))
                .ToList();

            Assert.IsTrue(controllerTypes.Count > 15);
            foreach (var type in controllerTypes)
                Assert.IsInstanceOfType(ObjectFactory.GetInstance(type), type);
        }
    }
}
