using System.Security.Principal;
using System.Web.Mvc;

namespace Universum.Controllers
{
    /// <summary>
    /// The user's home page: picture, description and the way to each section.
    /// </summary>
    [Authorize]
    public class HomeController : UniversumController
    {
        public HomeController(IPrincipal principal) : base(principal) { }

        public ActionResult Index()
        {
            return View();
        }
    }
}
