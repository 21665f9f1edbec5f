/*
 * Serves error pages through four actions, each returning the view named after its action with no
 * model.
 */
using System.Security.Principal;
using System.Web.Mvc;

namespace Universum.Controllers
{
    [HandleError]
    public class ErrorController : UniversumController
    {
        /// <summary>
        /// Takes a principal only to pass it to the base controller.
        /// </summary>
        public ErrorController(IPrincipal principal) : base(principal) { }

        public ActionResult Index()
        {
            return View();
        }


        public ActionResult BadRequest()
        {
            return View();
        }


        public ActionResult FileNotFound()
        {
            return View();
        }


        public ActionResult AccessDenied()
        {
            return View();
        }
    }
}
