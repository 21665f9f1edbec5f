using System;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using StructureMap;
using Universum.Infrastructure.Configuration;
using Universum.Infrastructure.Utils.Security;
using Universum.Integration.Tests.Bootstrap;

namespace Universum.Integration.Tests.Site {

    /// <summary>
    /// The site as its host joins it: the container from Bootstrap, the site's Web.config (the
    /// tests' configuration) with its data folder under a temporary folder of this run, the real db4o
    /// container, and the principal set as Global.asax sets it.
    /// </summary>
    public class With_site_context : With_structuremap_bootstrap_context {

        static With_site_context() {
            var data = Path.Combine(Path.GetTempPath(), "universum-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(data, "App_Data"));
            Environment.CurrentDirectory = data;
            // The site's settings are read once, outside any request, as the site reads them at its
            // first use.
            global::Universum.Bootstrap.BootstrapStructureMap();
            read_the_site_settings();
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        // Its own method, so that the settings are read when it runs, after the bootstrap.
        private static void read_the_site_settings() {
            ConstantIdentifiers.RESOURCES_PATH.should_not_be_null();
        }

        /// <summary>A user name no other test uses, of a student when asked for.</summary>
        protected static string new_username(bool student = false) {
            var unique = Math.Abs(Guid.NewGuid().GetHashCode() % 10000).ToString("D4");
            return student ? "stud" + unique : "teacher" + unique;
        }

        protected static void log_on(string username) {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            var principal = new UniversumPrincipal(new FormsIdentity(new FormsAuthenticationTicket(username, false, 60)));
            HttpContext.Current.User = principal;
            Thread.CurrentPrincipal = principal;
        }

        /// <summary>
        /// The controller from the container for a request of the user, routed under his name.
        /// </summary>
        protected static T controller_for<T>(string username) where T : Controller {
            log_on(username);
            var controller = ObjectFactory.GetInstance<T>();
            var routeData = new RouteData();
            routeData.Values["username"] = username;
            controller.ControllerContext = new ControllerContext(new HttpContextWrapper(HttpContext.Current), routeData, controller);
            return controller;
        }

        /// <summary>A posted file that its SaveAs writes with the given bytes.</summary>
        protected static HttpPostedFileBase upload(string fileName, string contentType, byte[] bytes) {
            var file = new Mock<HttpPostedFileBase>();
            file.SetupGet(it => it.FileName).Returns(fileName);
            file.SetupGet(it => it.ContentType).Returns(contentType);
            file.SetupGet(it => it.ContentLength).Returns(bytes.Length);
            file.Setup(it => it.SaveAs(It.IsAny<string>())).Callback((string path) => File.WriteAllBytes(path, bytes));
            return file.Object;
        }

        [TestCleanup]
        public void log_off() {
            HttpContext.Current = null;
        }
    }
}
