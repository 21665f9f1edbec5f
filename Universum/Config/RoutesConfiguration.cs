/*
 * Registers the MVC URL routes, which are tried in the order added, so the fixed "Home" and
 * "Account" prefixes match before the username-first patterns.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace Universum.Config
{
	public static class RoutesConfiguration
	{
		public static void InitializeRoutes(RouteCollection routes)
		{
			routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

			// Default route
			routes.MapRoute("Default", "Home/{action}", new { controller = "Home", action = "Index" });

			routes.MapRoute(
				name: "Account",
				url: "Account/{action}/{id}",
				defaults: new { controller = "Account", action = "LogOn", id = "" });

			// Comes before "UserPath": "x/Resource/Index/docs/a.pdf" binds username "x", path
			// "docs" and file "a.pdf", and "x/Resource/Index" also lands here with the empty
			// defaults.
			routes.MapRoute(
				"ResourceManager",
				"{username}/Resource/{action}/{path}/{file}",
				new { username = "anonymous", controller = "Resource", action = "Index", path = "", file = "" });

			routes.MapRoute(
				"UserPath",
				"{username}/{controller}/{action}/{id}",
				new { username = "anonymous", controller = "Home", action = "Index", id = "" });

		}
	}
}
