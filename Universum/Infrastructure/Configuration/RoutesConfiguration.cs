/*
 * Registers the application's URL routes, using the names from DefinedRoutes. Order matters: the
 * routes with a fixed prefix (Home, Search, Rss, ReIndexing, Account) are tried before the two
 * patterns whose first segment is a username, so those prefixes are never read as usernames.
 */
using System.Web.Mvc;
using System.Web.Routing;


namespace Universum.Infrastructure.Configuration
{
    using System;

    /// <summary>
    /// Provides static methods for mapping routes and 
    /// definitions of all standard routes being used in the application.
    /// </summary>
    public static class RoutesConfiguration
    {
        #region Public Members

        #region Methods

        public static void InitializeRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.MapRoute(RoutesConfiguration.DefinedRoutes.Default.ToString(), "Home/{action}", new { controller = "Home", action = "Index" });
            routes.MapRoute(RoutesConfiguration.DefinedRoutes.Search.ToString(), "Search/{action}", new { controller = "Search", action = "Index" });
            routes.MapRoute(RoutesConfiguration.DefinedRoutes.Rss.ToString(), "Rss/{action}", new { controller = "Rss", action = "Content" });
            routes.MapRoute(RoutesConfiguration.DefinedRoutes.ReIndexing.ToString(), "ReIndexing/{action}", new { controller = "ReIndexing", action = "Index" });
            routes.MapRoute(RoutesConfiguration.DefinedRoutes.Account.ToString(), "Account/{action}/{id}", new { controller = "Account", action = "LogOn", id = "" });
            // Placed before UserPath so that everything after the action is captured whole into
            // path, slashes included. For example, "/someuser/Resource/Index/a/b.txt" gives path
            // "a/b.txt".
            routes.MapRoute(RoutesConfiguration.DefinedRoutes.ResourceManager.ToString(), "{username}/Resource/{action}/{*path}", new { username = "anonymous", controller = "Resource", action = "Index", path = "" });
            // For example, "/someuser/Article/Details/my-post" gives username "someuser",
            // controller Article, action Details and id "my-post". A URL without the segment gets
            // username "anonymous".
            routes.MapRoute(RoutesConfiguration.DefinedRoutes.UserPath.ToString(), "{username}/{controller}/{action}/{id}", new { username = "anonymous", controller = "Home", action = "Index", id = "" });
        } 

        #endregion Methods

        #endregion Public Members

        #region Public Enums

        /// <summary>
        /// Used only for route names through ToString, so the order of the members has no effect on
        /// matching.
        /// </summary>
        public enum DefinedRoutes
        {
            Default,
            Search,
            Account,
            ResourceManager,
            UserPath,
            ReIndexing,
            Rss
        } 

        #endregion Public Enums
    }
}
