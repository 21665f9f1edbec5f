// Stand-in for ASP.NET MVC Futures (Microsoft.Web.Mvc.LinkExtensions) over System.Web.Mvc 3:
// the URL of a strongly typed action call, from the view's route collection.
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using ExpressionHelper = Microsoft.Web.Mvc.Internal.ExpressionHelper;

namespace Microsoft.Web.Mvc
{
    public static class LinkExtensions
    {
        /// <summary>The URL the routes give for the action, or null when no route matches.</summary>
        public static string BuildUrlFromExpression<TController>(this HtmlHelper helper, Expression<Action<TController>> action)
            where TController : Controller
        {
            if (helper == null) throw new ArgumentNullException(nameof(helper));
            var url = new UrlHelper(helper.ViewContext.RequestContext, helper.RouteCollection);
            return url.RouteUrl(ExpressionHelper.GetRouteValuesFromExpression(action));
        }
    }
}
