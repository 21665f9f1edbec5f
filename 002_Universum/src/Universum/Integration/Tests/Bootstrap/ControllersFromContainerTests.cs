using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using StructureMap;
using Universum.Controllers;
using Universum.Infrastructure.Utils.Security;

namespace Universum.Integration.Tests.Bootstrap {

    [TestClass]
    public class ControllersFromContainerTests : With_structuremap_bootstrap_context {

        /// <summary>
        /// Every controller of the site is built by the container, as StructureMapControllerFactory
        /// asks for it, so a service that no registry maps fails here.
        /// </summary>
        [TestMethod]
        public void should_build_every_controller_of_the_site() {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null)) {
                User = new UniversumPrincipal(new GenericIdentity("popescu", "Forms"))
            };
            try {
                var controllerTypes = typeof(UniversumController).Assembly.GetTypes()
                    .Where(type => type.Namespace == "Universum.Controllers" && typeof(IController).IsAssignableFrom(type))
                    .ToList();

                Assert.IsTrue(controllerTypes.Count > 15);
                foreach (var type in controllerTypes)
                    Assert.IsInstanceOfType(ObjectFactory.GetInstance(type), type);
            }
            finally {
                HttpContext.Current = null;
            }
        }
    }
}
