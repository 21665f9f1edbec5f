/*
 * Carries the user names that have a blog, for listing them all.
 */
using System.Collections.Generic;

namespace Universum.Views.Blogs
{
    public class BlogShowAllViewModel
    {
        public List<string> UsersWithBlogs { get; set; }
    }
}
