/*
 * Carries a blog, a user name and the nav bar data for the blog index.
 */
using Universum.Model.Domain.Blogs;

namespace Universum.Views.Blogs
{
    public class BlogIndexViewModel
    {
        public Blog Blog { get; set; }
        public string Username { get; set; }
        public BlogNavBarViewModel NavBarModel { get; set; }
    }
}
