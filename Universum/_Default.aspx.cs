/*
 * Passes requests for the default page to MVC routing: it rewrites the path to the application
 * root, runs MvcHttpHandler, and then restores the original path.
 */
namespace Universum
{
    using System;
    using System.Web.Mvc;

    public class _Default : System.Web.UI.Page
    {
        #region Public Methods

        public void Page_Load(object sender, EventArgs e)
        {
            var path = Request.Path;
            this.Context.RewritePath(Request.ApplicationPath, false);
            System.Web.IHttpHandler httpHandler = new System.Web.Mvc.MvcHttpHandler();
            httpHandler.ProcessRequest(System.Web.HttpContext.Current);
            // Restores the requested path for whatever processing follows in the pipeline.
            System.Web.HttpContext.Current.RewritePath(path, false);
        }

        #endregion Public Methods
    }
}
