using System.Web.Mvc;

namespace Universum.Infrastructure.Utils.Extensions
{
    public static class RouteDataExtensions
    {
        /// <summary>
        /// The username of the request's route, or null when the route has none.
        /// </summary>
        public static string UsernameInRequest(this HtmlHelper html)
        {
            object username;
            return html.ViewContext.RouteData.Values.TryGetValue("username", out username) ? username.ToString() : null;
        }
    }
}
