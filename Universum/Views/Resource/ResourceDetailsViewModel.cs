/*
 * Carries a single link for the resource details view.
 */
using Universum.Views.Resource;

namespace Universum.Views.Resource
{
    public class ResourceDetailsViewModel
    {
        public string Link { get; set; }
    }
}
