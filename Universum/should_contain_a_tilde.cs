/*
 * Route constraint that passes only when a username value exists and starts with a tilde. It
 * always checks username, whatever parameter name it is given.
 */
using System.Web;
using System.Web.Routing;

namespace Universum
{
    public class should_contain_a_tilde : IRouteConstraint
    {
        public bool Match(HttpContextBase httpContext, Route route, string parameterName, RouteValueDictionary values, RouteDirection routeDirection)
        {
            if (!values.ContainsKey("username")) return false;
            string value = values["username"].ToString();
            return value.Length > 0 && value[0].Equals('~');
        }
    }
}
