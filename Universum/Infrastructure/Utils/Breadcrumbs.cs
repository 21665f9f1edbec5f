/*
 * Builds the HTML for a breadcrumb trail as one string through chained calls on a single instance.
 * Home opens a wrapping div with a link to the home page, then Append, AppendText, Class and
 * ClassFromPageGroupId each add a "›" separator and one crumb, and End closes the div and returns
 * the markup. Class crumbs resolve their services from the StructureMap container to look up the
 * names they display.
 */
using System;
using System.Text;
using System.Web.Mvc;
using Universum.Controllers;
using StructureMap;
using Universum.Infrastructure.Utils.Extensions;
using Universum.Model.Services;
using Universum.Model.Services.Classes;

namespace Universum.Infrastructure.Utils
{
    public class Breadcrumbs
    {
        private HtmlHelper _Html;
        private StringBuilder _Builder = null;

        /// <summary>
        /// The helper is kept for building links and encoding text in every later call.
        /// </summary>
        public Breadcrumbs(HtmlHelper html) 
        {
            _Html = html;
            _Builder = new StringBuilder();
            
        }

        /// <summary>
        /// End closes the div opened here, so a trail should start with Home and finish with End.
        /// </summary>
        public Breadcrumbs Home()
        {
            _Builder.Append("<div id=\"breadcrumbs\">");
            _Builder.Append("&gt;&gt; " + _Html.UserActionLink<HomeController>(c => c.Index(), "Home"));

            return this;
        }

        public Breadcrumbs Append<TController>(System.Linq.Expressions.Expression<Action<TController>> action, string text) where TController : System.Web.Mvc.Controller
        {
            _Builder.Append("<span> &gt; </span>");
            _Builder.Append(_Html.UserActionLink<TController>(action, text));

            return this;
        }

        public Breadcrumbs AppendText(string text)
        {
            _Builder.Append("<span> &gt; </span>");
            // Free text is HTML-encoded before being wrapped. Link text in the other methods goes
            // straight to UserActionLink instead.
            _Builder.Append(string.Format("<span>{0}</span>", _Html.Encode(text)));

            return this;
        }

        public Breadcrumbs Class(Guid classId)
        {
            // The service is fetched from the container on each call, and the link targets the
            // loaded class's own ID rather than the argument.
            var @class = ObjectFactory.GetInstance<IClassesService>().GetClassById(classId);

            _Builder.Append("<span> &gt; </span>");
            _Builder.Append(_Html.UserActionLink<ClassesController>(c => c.EditOrCreateContent(@class.ID), @class.Name ?? "Unnamed class"));

            return this;
        }

        /// <summary>
        /// Takes two lookups: the page group supplies its ClassId, which then loads the class that
        /// the crumb links to.
        /// </summary>
        public Breadcrumbs ClassFromPageGroupId(Guid pageGroupId)
        {
            var pageGroup = ObjectFactory.GetInstance<IPageGroupService>().GetPageGroupById(pageGroupId);
            var @class = ObjectFactory.GetInstance<IClassesService>().GetClassById(pageGroup.ClassId);

            _Builder.Append("<span> &gt; </span>");
            // As in Class, a class without a name is shown as "Unnamed class".
            _Builder.Append(_Html.UserActionLink<ClassesController>(c => c.EditOrCreateContent(@class.ID), @class.Name ?? "Unnamed class"));

            return this;
        }

        /// <summary>
        /// Returns everything appended so far, so each instance builds a single trail.
        /// </summary>
        public string End()
        {
            _Builder.Append("</div>");
            return _Builder.ToString();
        }
    }
}
