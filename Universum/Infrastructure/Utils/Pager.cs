/*
 * Renders a numbered page bar for a list as an HTML string. The constructor turns the controller
 * action expression into route values, and ToHtmlString works out which page numbers to show, then
 * asks GeneratePageLink for each link. GeneratePageLink reuses that one route dictionary,
 * overwriting its id (the page number), and its username when the request carries one, before
 * building each URL.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web.Mvc;
using Microsoft.Web.Mvc.Internal;
using ExpressionHelper = Microsoft.Web.Mvc.Internal.ExpressionHelper;
using Universum.Infrastructure.Utils.Extensions;
using System.Web.Routing;


namespace Universum.Infrastructure.Utils
{
    public class Pager<TController> where TController : Controller
    {
        private readonly int pageSize;
        private readonly int currentPage;
        private readonly int totalItemCount;
        private HtmlHelper htmlHelper;
        private Expression<Action<TController>> action;
        private RouteValueDictionary routeValues = null;

        public Pager(HtmlHelper htmlHelper, Expression<Action<TController>> action, int pageSize, int currentPage, int totalItemCount)
        {
            this.htmlHelper = htmlHelper;
            this.pageSize = pageSize;
            this.currentPage = currentPage;
            this.totalItemCount = totalItemCount;
            this.action = action;
            // These route values are shared by every link the pager builds.
            routeValues = ExpressionHelper.GetRouteValuesFromExpression(action);
        }

        public string ToHtmlString()
        {

            // Rounds up so a partly filled last page still counts, e.g. 45 items at 10 per page
            // give 5 pages.
            int pageCount = (int)Math.Ceiling((double)totalItemCount / pageSize);
            int numberOfPagesToShow = 10;
            var pager = new StringBuilder();
            pager.Append("<div class=\"span-22 pager\" > ");
            if (currentPage > 1)
            {
                pager.Append(GeneratePageLink("&lt;", currentPage - 1));
            }
            else
            {
                pager.Append("<span class=\"disabled\">&lt;</span>");
            }

            int start = 1;
            int end = pageCount;

            if (pageCount > numberOfPagesToShow)
            {

                // With 10 pages shown, middle is 4, so the window spans 4 pages on each side of
                // the current one.
                int middle = (int)Math.Ceiling(numberOfPagesToShow / 2d) - 1;
                int below = (currentPage - middle);
                int above = (currentPage + middle);

                // Worked values for 20 pages: at page 10 the window is 6 to 14; at page 2 it
                // shifts to 1 to 10; at page 18 it becomes 10 to 20.
                if (below < 4)
                {
                    above = numberOfPagesToShow;
                    below = 1;
                }
                else if (above > (pageCount - 4))
                {
                    above = pageCount;
                    below = pageCount - numberOfPagesToShow;
                }

                // A window that would leave out only the first or the last pages reaches them too.
                start = below > 3 ? below : 1;
                end = above < (pageCount - 3) ? above : pageCount;
            }


            // When the window starts past page 3, pages 1 and 2 and an ellipsis lead into it, e.g.
            // 1, 2, ..., 6 to 14.
            if (start > 3)
            {
                pager.Append(GeneratePageLink("1", 1));
                pager.Append(GeneratePageLink("2", 2));
                pager.Append("...");
            }
            for (var i = start; i <= end; i++)
            {
                if (i == currentPage)
                {
                    pager.AppendFormat("<span class=\"current\">{0}</span>", i);
                }
                else
                {
                    pager.Append(GeneratePageLink(i.ToString(), i));
                }
            }
            // Likewise the last two pages follow an ellipsis when the window ends more than three
            // pages before the end.
            if (end < (pageCount - 3))
            {
                pager.Append("...");
                pager.Append(GeneratePageLink((pageCount - 1).ToString(), pageCount - 1));
                pager.Append(GeneratePageLink(pageCount.ToString(), pageCount));
            }


            if (currentPage < pageCount)
            {
                pager.Append(GeneratePageLink("&gt;", currentPage + 1));
            }
            else
            {
                pager.Append("<span class=\"disabled\">&gt;</span>");
            }

            pager.Append("</div>");

            return pager.ToString();
        }

        private string GeneratePageLink(string linkText, int pageNumber)
        {
            // Each call rewrites the shared dictionary, so the id set here is the one used by the
            // GetVirtualPath call just below.
            if (null != htmlHelper.UsernameInRequest())
            {
                routeValues["username"] = htmlHelper.UsernameInRequest();
            }
            routeValues["id"] = pageNumber;

            var virtualPathData = htmlHelper.RouteCollection.GetVirtualPath(htmlHelper.ViewContext.RequestContext, routeValues);

            if (virtualPathData.VirtualPath != null)
            {
                var format = "<a href=\"{0}\">{1}</a>";
                return String.Format(format, virtualPathData.VirtualPath, linkText);
            }
            else
            {
                // Appending null to the StringBuilder adds nothing, so a page with no matching
                // route gets no link.
                return null;
            }
        }
    }
}
