/*
 * Sets up the web application. At start it configures the container, registers routes and installs
 * a controller factory that builds controllers through that container. On each authenticated forms
 * request it replaces the forms identity with the application's own principal.
 */
using System;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using System.Web.SessionState;
using Universum.Infrastructure.Configuration;
using Universum.Infrastructure.Utils.Security;
using System.Threading;

namespace Universum
{
    public class MvcApplication : HttpApplication
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            RoutesConfiguration.InitializeRoutes(routes);
        }

        protected void Application_Start()
        {
            Bootstrap.BootstrapStructureMap();
            RegisterRoutes(RouteTable.Routes);
            ControllerBuilder.Current.SetControllerFactory(typeof(StructureMapControllerFactory));
        }

        void Application_OnAuthenticateRequest(object sender, EventArgs e)
        {
            IPrincipal user = HttpContext.Current.User;
            if (user != null)
                if (user.Identity.IsAuthenticated && user.Identity.AuthenticationType == "Forms")
                {
                    // The cast holds because the check above admits only authenticated identities
                    // whose type is "Forms".
                    var identity = (FormsIdentity)user.Identity;
                    var principal = new UniversumPrincipal(identity);
                    // Both the request user and the thread principal are set, so code reading
                    // either sees the same principal.
                    HttpContext.Current.User = principal;
                    Thread.CurrentPrincipal = principal;
                }
        }

        void Application_Error(object sender, EventArgs e)
        {
            Exception exception = Server.GetLastError();
            // Only request validation errors reach the assert, which has effect only in debug
            // builds; every other error passes through untouched.
            if (exception.GetBaseException() is HttpRequestValidationException)
            {
                System.Diagnostics.Debug.Assert(false);
            }
        }
    }
}
