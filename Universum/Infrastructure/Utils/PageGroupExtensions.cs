using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Universum.Model.Domain.Classes;

namespace Universum.Infrastructure.Utils
{
    public static class PageGroupExtensions
    {
        /// <summary>
        /// One item per page group, its ID as value; the group named selectedName is selected.
        /// </summary>
        public static IList<SelectListItem> ToSelectListItems(this IList<PageGroup> pageGroups, string selectedName)
        {
            return pageGroups.Select(group => new SelectListItem
                                                  {
                                                      Text = group.Name,
                                                      Value = group.ID.ToString(),
                                                      Selected = group.Name == selectedName
                                                  }).ToList();
        }
    }
}
