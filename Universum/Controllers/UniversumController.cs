/*
 * Base controller that keeps the caller's principal and user name, reads a "username" route value,
 * and offers redirect and view helpers that take the action or view name from a lambda expression.
 * ValidateArticle adds errors to the controller's own ModelState for any empty Title, Text or
 * Slug.
 */
using System;
using System.Linq.Expressions;
using System.Security.Principal;
using System.Web.Mvc;
using System.Web.Routing;
using Microsoft.Web.Mvc.Internal;
using ExpressionHelper = Microsoft.Web.Mvc.Internal.ExpressionHelper;
using Universum.Infrastructure.Utils;
using Universum.Model.Domain;

namespace Universum.Controllers
{
    public class UniversumController : Controller
    {
        private readonly IPrincipal _CurrentUser;
        private string _username;

        public IPrincipal CurrentUser
        {
            get
            {
                return _CurrentUser;
            }
        }

        public UniversumController(IPrincipal principal)
        {
            this._CurrentUser = principal;
            // The name is copied once at construction, so the principal passed in must not be
            // null; later changes go through the setter only.
            CurrentUsername = principal.Identity.Name;
        }

        public string CurrentUsername
        {
            get { return _username; }
            set { _username = value; }
        }

        public string UsernameInRequest
        {
            get
            {
                // Gives an empty string, never null, when the route has no "username" value.
                if (RouteData.Values.ContainsKey("username")) return RouteData.Values["username"].ToString();
                else return "";
            }
        }

        public RedirectToRouteResult RedirectToAction<TType>(Expression<Action<TType>> member) where TType : UniversumController
        {
            // The expression is turned into route values, and the "Action" entry is then used as
            // the action name, with the same dictionary passed as route values.
            RouteValueDictionary routeValues = ExpressionHelper.GetRouteValuesFromExpression<TType>(member);
            return base.RedirectToAction(routeValues["Action"].ToString(), routeValues);
        }

        public ActionResult View<TType>(Expression<Func<TType, ActionResult>> member) where TType : UniversumController
        {
            // The name that MemberUtil returns for the expression is used as the view name.
            string memberName = MemberUtil<TType>.MemberName(member);
            return View(memberName);
        }

        //Validates core properties required by all articles in universum - Articles
        public ModelStateDictionary ValidateArticle(Article article)
        {
            // Errors go into the controller's own ModelState, so the returned dictionary is that
            // same object and also holds any errors added before this call.
            if (string.IsNullOrEmpty(article.Title))
            {
                ModelState.AddModelError("Title", "Title property cannot be null or empty");
            }

            if (string.IsNullOrEmpty(article.Text))
            {
                ModelState.AddModelError("Text", "Text property cannot be null or empty");
            }

            if (string.IsNullOrEmpty(article.Slug))
            {
                ModelState.AddModelError("Slug", "Slug property cannot be null or empty");
            }

            return ModelState;
        }
    }
}
