// Stand-in for ASP.NET MVC Futures (Microsoft.Web.Mvc.ControllerExtensions) over System.Web.Mvc 3:
// a redirect named by a strongly typed action call.
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using ExpressionHelper = Microsoft.Web.Mvc.Internal.ExpressionHelper;

namespace Microsoft.Web.Mvc
{
    public static class ControllerExtensions
    {
        public static RedirectToRouteResult RedirectToAction<TController>(this TController controller, Expression<Action<TController>> action)
            where TController : Controller
        {
            if (controller == null) throw new ArgumentNullException(nameof(controller));
            return new RedirectToRouteResult(ExpressionHelper.GetRouteValuesFromExpression(action));
        }
    }
}
