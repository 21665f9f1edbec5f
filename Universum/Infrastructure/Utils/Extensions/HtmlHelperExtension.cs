/*
 * View helpers that turn controller action expressions into URLs, by taking route values from
 * ExpressionHelper and resolving them against the route collection. Most helpers add a "username"
 * route value, taken from the request route or from the signed-in identity. The BeginLink,
 * BeginUserLink and BeginLinkWithUsername helpers write an opening anchor straight to the
 * response, and EndLink must be called after them to close it. The other helpers return markup
 * strings, including an RSS link tag, relative-time text from the container's IDurationService and
 * pager markup.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
using Microsoft.Web.Mvc;
using Microsoft.Web.Mvc.Internal;
using ExpressionHelper = Microsoft.Web.Mvc.Internal.ExpressionHelper;
using StructureMap;
using Universum.Controllers;
using Universum.Model.Domain;
using Universum.Model.Services;

namespace Universum.Infrastructure.Utils.Extensions
{
    public static class HtmlHelperExtension
    {
        public static string RssLink(this HtmlHelper html)
        {
            // The {0} placeholder receives the URL of RssController.Content.
            const string linkTag = "<link id=\"RssLink\" title=\"RSS\" type=\"application/rss+xml\" rel=\"alternate\" href=\"{0}\"/>";

            return string.Format(linkTag, html.ExtractUrl<RssController>(it => it.Content()));
        }

        public static string TimePassedSince(this HtmlHelper html, DateTime dateTime)
        {
            // Resolves the service from the StructureMap container on every call, so Bootstrap
            // must have run before any view uses this helper.
            return ObjectFactory.GetInstance<IDurationService>().Since(dateTime);
        }

        public static string ResourceRepresentation(this HtmlHelper html, Resource resource)
        {
            var img = new TagBuilder("img");
            img.MergeAttribute("src", "");

            return img.ToString();
        }

        public static void BeginLink<TController>(this HtmlHelper helper, Expression<Action<TController>> action)
                where TController : Controller
        {
            // An empty anonymous object produces no extra attributes and passes on to the
            // dictionary overload through the next method.
            helper.BeginLink(action, new { });
        }

        public static void BeginLink<TController>(this HtmlHelper helper, Expression<Action<TController>> action, object htmlAttributes)
                where TController : Controller
        {
            // RouteValueDictionary turns the properties of the anonymous object into attribute
            // name/value pairs.
            helper.BeginLink(action, new RouteValueDictionary(htmlAttributes));
        }

        public static string RouteUrl<TController>(this HtmlHelper helper, Expression<Action<TController>> action)
             where TController : Controller
        {
            // Builds the URL from the expression alone, without adding any username value.
            return helper.BuildUrlFromExpression(action);
        }

        public static void BeginLink<TController>(this HtmlHelper helper, Expression<Action<TController>> action, IDictionary<string, object> htmlAttributes)
                where TController : Controller
        { 
            var anchor = new TagBuilder("a");
            // Attributes are merged before href, and MergeAttribute does not replace an existing
            // key by default, so an href passed in htmlAttributes takes precedence over the
            // computed URL.
            anchor.MergeAttributes(htmlAttributes);
            
            string url = ExtractUrlWithUsernameInRequest(helper, action);
            
            anchor.MergeAttribute("href", url);
            
            var response = helper.ViewContext.HttpContext.Response;

            // Only the start tag is written, straight to the response, and nothing is returned;
            // the view must call EndLink afterwards.
            response.Write(anchor.ToString(TagRenderMode.StartTag));
        }

        private static string ExtractUrlWithUsernameInRequest<TController>(HtmlHelper helper, Expression<Action<TController>> action) where TController : Controller
        {
            var routes = ExpressionHelper.GetRouteValuesFromExpression(action);

            // The username value is added only when the identity name is non-null.
            if (null != HttpContext.Current.User.Identity.Name)
            {
                // Prefers the username from the current route over the signed-in name, so links
                // stay on the pages of the user being viewed. Add throws if the expression already
                // supplied a username value.
                routes.Add("username", helper.UsernameInRequest() ?? HttpContext.Current.User.Identity.Name);
            }

            var path = helper.RouteCollection.GetVirtualPath(helper.ViewContext.RequestContext, routes);

            // When no route matches, GetVirtualPath returns null and this dereference throws a
            // NullReferenceException.
            return path.VirtualPath;
        }

        public static void BeginUserLink<TController>(this HtmlHelper helper, Expression<Action<TController>> action)
                where TController : Controller
        {
            helper.BeginUserLink(action, new { });
        }

        public static void BeginUserLink<TController>(this HtmlHelper helper, Expression<Action<TController>> action, object htmlAttributes)
                where TController : Controller
        {
            helper.BeginUserLink(action, new RouteValueDictionary(htmlAttributes));
        }

        /// <summary>
        /// Behaves like BeginLink, except that the URL always carries the signed-in user's name and
        /// ignores the username in the route.
        /// </summary>
        public static void BeginUserLink<TController>(this HtmlHelper helper, Expression<Action<TController>> action, IDictionary<string, object> htmlAttributes)
                where TController : Controller
        {
            var anchor = new TagBuilder("a");
            anchor.MergeAttributes(htmlAttributes);
            
            string url = helper.ExtractUrlWithUsername(action);
            
            anchor.MergeAttribute("href", url);

            var response = helper.ViewContext.HttpContext.Response;

            response.Write(anchor.ToString(TagRenderMode.StartTag));
        }

        /// <summary>
        /// Adds the explicitly given username instead of one taken from the request, and it writes
        /// the href unquoted and without extra attributes.
        /// </summary>
        public static void BeginLinkWithUsername<TController>(this HtmlHelper helper, Expression<Action<TController>> action, string username)
            where TController : Controller
        {
            var routes = ExpressionHelper.GetRouteValuesFromExpression(action);

            if (null != HttpContext.Current.User.Identity.Name)
            {
                routes.Add("username", username);
            }

            var path = helper.RouteCollection.GetVirtualPath(helper.ViewContext.RequestContext, routes);

            helper.ViewContext.HttpContext.Response.Write(string.Format("<a href={0}>", path.VirtualPath));
        }

        /// <summary>
        /// No username is added here; routing may still fill a username from the current request's
        /// route values.
        /// </summary>
        public static string ExtractUrl<TController>(this HtmlHelper helper, Expression<Action<TController>> action)
                where TController : Controller
        {
            var routes = ExpressionHelper.GetRouteValuesFromExpression(action);

            var path = helper.RouteCollection.GetVirtualPath(helper.ViewContext.RequestContext, routes);

            return path.VirtualPath;
        }

        public static string ExtractUrlWithUsername<TController>(this HtmlHelper helper, Expression<Action<TController>> action)
                where TController : Controller
        {
            var routes = ExpressionHelper.GetRouteValuesFromExpression(action);

            if (null != HttpContext.Current.User.Identity.Name)
            {
                routes.Add("username", HttpContext.Current.User.Identity.Name);
            }

            var path = helper.RouteCollection.GetVirtualPath(helper.ViewContext.RequestContext, routes);

            return path.VirtualPath;
        }

        public static void EndLink(this HtmlHelper helper)
        {
            // An empty anchor rendered in EndTag mode is just "</a>", which closes the start tag
            // written by one of the Begin helpers.
            var anchor = new TagBuilder("a");

            var response = helper.ViewContext.HttpContext.Response;

            response.Write(anchor.ToString(TagRenderMode.EndTag));
        }

        /// <summary>
        /// Builds a link to an action on the current controller, adding the signed-in name as the
        /// username route value when that name is non-null.
        /// </summary>
        public static string UserActionLink(this HtmlHelper html, string linkText, string actionName, object routes)
        {
            var routeValueDictionary = new RouteValueDictionary(routes);
           
            if (null != HttpContext.Current.User.Identity.Name)
            {
                routeValueDictionary.Add("username", HttpContext.Current.User.Identity.Name);
            }

            return html.ActionLink(linkText, actionName, routeValueDictionary).ToString();
        }

        public static string UserActionLink<TController>(this HtmlHelper html, Expression<Action<TController>> action, string linkText) where TController : Controller
        {
            return html.UserActionLink(action, linkText, null, null);
        }

        public static string UserActionLink<TController>(this HtmlHelper html, Expression<Action<TController>> action, string linkText, object routeValues) where TController : Controller
        {
            return html.UserActionLink(action, linkText, routeValues, null);
        }

        public static string UserActionLink<TController>(this HtmlHelper html, Expression<Action<TController>> action, string linkText, object routeValues, object htmlAttributes) where TController : Controller
        {
            var routes = ExpressionHelper.GetRouteValuesFromExpression(action);
            
            if (null != HttpContext.Current.User.Identity.Name)
            {
                routes.Add("username", html.UsernameInRequest() ?? HttpContext.Current.User.Identity.Name);
            }

            // Values supplied by the caller overwrite both the expression's values and the
            // username added above; for example, a routeValues username replaces the one from the
            // route.
            if (null != routeValues)
            {
                foreach (var pair in new RouteValueDictionary(routeValues))
                {
                    routes[pair.Key] = pair.Value;
                }
            }

            // A null htmlAttributes yields an empty dictionary, so the link is rendered with no
            // extra attributes.
            return html.RouteLink(linkText, routes, new RouteValueDictionary(htmlAttributes)).ToString();
        }

        public static string UserActionLink(this HtmlHelper html, string linkText, string actionName, string controllerName)
        {
            var routes = new RouteValueDictionary();

            if (null != HttpContext.Current.User.Identity.Name)
            {
                routes.Add("username", HttpContext.Current.User.Identity.Name);
                // With a non-null identity name, the overload that takes route values carries the
                // username; otherwise the plain controller/action overload is used.
                return html.ActionLink(linkText, actionName, controllerName, routes, null).ToString();
            }

            else return html.ActionLink(linkText, actionName, controllerName).ToString();
        }

        public static string Pager<TController>(this HtmlHelper htmlHelper, Expression<Action<TController>> action, int pageSize, int currentPage, int totalItemCount) 
            where TController : Controller
        {
            // Delegates the page arithmetic and markup to Pager and returns its HTML string.
            var pager = new Pager<TController>(htmlHelper, action, pageSize, currentPage, totalItemCount);

            return pager.ToHtmlString();
        }
    }
}
