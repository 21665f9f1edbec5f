// Stand-in for ASP.NET MVC Futures (Microsoft.Web.Mvc.Internal.ExpressionHelper) over System.Web.Mvc 3:
// turns a strongly typed action call into route values.
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Routing;

namespace Microsoft.Web.Mvc.Internal
{
    public static class ExpressionHelper
    {
        private const string ControllerSuffix = "Controller";

        /// <summary>
        /// For c => c.Show(slug) on BlogsController: Controller = "Blogs", Action = "Show" (or the
        /// method's [ActionName]), and each argument under its parameter name with its value now.
        /// </summary>
        public static RouteValueDictionary GetRouteValuesFromExpression<TController>(Expression<Action<TController>> action)
            where TController : Controller
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            var call = action.Body as MethodCallExpression;
            if (call == null) throw new ArgumentException("The expression must be a call to an action method.", nameof(action));

            string controllerName = typeof(TController).Name;
            if (!controllerName.EndsWith(ControllerSuffix, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("The controller's type name must end in 'Controller'.", nameof(action));
            controllerName = controllerName.Substring(0, controllerName.Length - ControllerSuffix.Length);

            var values = new RouteValueDictionary
            {
                { "Controller", controllerName },
                { "Action", ActionName(call.Method) }
            };

            ParameterInfo[] parameters = call.Method.GetParameters();
            for (int i = 0; i < parameters.Length; i++)
            {
                values.Add(parameters[i].Name, ValueOf(call.Arguments[i]));
            }
            return values;
        }

        private static string ActionName(MethodInfo method)
        {
            var attribute = (ActionNameAttribute)Attribute.GetCustomAttribute(method, typeof(ActionNameAttribute));
            return attribute != null ? attribute.Name : method.Name;
        }

        private static object ValueOf(Expression argument)
        {
            var constant = argument as ConstantExpression;
            if (constant != null) return constant.Value;
            return Expression.Lambda<Func<object>>(Expression.Convert(argument, typeof(object))).Compile()();
        }
    }
}
