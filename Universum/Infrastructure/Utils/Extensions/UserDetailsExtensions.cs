using System.Web.Mvc;
using StructureMap;
using Universum.Model.Services.Personals;

namespace Universum.Infrastructure.Utils.Extensions
{
    /// <summary>
    /// Provides additional methods for HtmlHelper to get user details.
    /// </summary>
    public static class UserDetailsExtensions
    {
        /// <summary>
        /// Identifies whether current user has uploaded his own picture or not.
        /// </summary>
        /// <param name="html">Html to extend</param>
        /// <returns>true if user picture already exists; false if does not.</returns>
        public static bool HasPicture(this HtmlHelper html)
        {
            // The service is resolved from the container on every call.
            var personalService = ObjectFactory.GetInstance<IPersonalService>();
            return personalService.HasPicture;
        }

        /// <summary>
        /// Returns user description which was specified in Access panel.
        /// </summary>
        /// <param name="html">Html to extend.</param>
        /// <returns>User description or empty string is nothing specified.</returns>
        public static string UserDescription(this HtmlHelper html)
        {
            // Resolved per call like HasPicture.
            var personalService = ObjectFactory.GetInstance<IPersonalService>();
            return personalService.GetUserDescription();
        }
    }
}
