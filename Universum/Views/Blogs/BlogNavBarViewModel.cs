/*
 * Nav bar data used by the blog view models: an item count, other blogs and recent articles.
 */
using System.Collections.Generic;
using Universum.Model.Domain.Blogs;

namespace Universum.Views.Blogs
{
    public class BlogNavBarViewModel
    {
        public int ItemsCount { get; set; }
        public List<Blog> OtherBlogs { get; set; }
        public List<Model.Domain.Blogs.BlogArticle> RecentArticles { get; set; }
    }
}
