/*
 * Serves the RSS feed: both actions return the XML text built by the injected IRssService as a
 * UTF-8 text/xml response, and the principal is handed on to the base controller.
 */
#region

using System.Security.Principal;
using System.Text;
using System.Web.Mvc;
using Universum.Model.Services;

#endregion

namespace Universum.Controllers
{
    public class RssController : UniversumController
    {
        private IRssService _RssService;

        #region Constructors

        public RssController(IPrincipal principal, IRssService rssService) : base(principal)
        {
            _RssService = rssService;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Gives the same response as Content.
        /// </summary>
        public ActionResult Index()
        {
            return Content();
        }

        public ActionResult Content()
        {
            return new ContentResult {Content = _RssService.GenerateRssContent(), ContentEncoding = Encoding.UTF8, ContentType = "text/xml"};
        }

        #endregion
    }
}
