using System.Web.Mvc;
using Universum.Infrastructure.Utils;

namespace Universum.Infrastructure.Utils.Extensions
{
    /// <summary>
    /// Provides extension methods for <see cref="HtmlHelper"/> class. 
    /// </summary>
    public static class BreadcrumbsExtensions
    {
        /// <summary>
        /// Gets an instance of <see cref="Breadcrumbs"/> helper for current html. 
        /// </summary>
        /// <param name="html"><see cref="HtmlHelper"/> object to which this method apply.</param>
        /// <returns>An instance of <see cref="Breadcrumbs"/> helper.</returns>
        public static Breadcrumbs Breadcrumb(this HtmlHelper html)
        {
            // A new helper is created on each call and wraps the given HtmlHelper.
            return new Breadcrumbs(html);
        }
    }
}
