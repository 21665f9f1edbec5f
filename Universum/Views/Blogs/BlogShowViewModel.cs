/*
 * Carries one blog's articles with the numbers paging needs (total count, start index and articles
 * per page), plus the user name and nav bar data.
 */
using System.Collections.Generic;
using Universum.Model.Domain.Blogs;

namespace Universum.Views.Blogs
{
    public class BlogShowViewModel
    {
        public string Username { get; set; }
        public Blog Blog { get; set; }
        public int ArticlesCount { get; set; }
        public int StartIndex { get; set; }
        public int ArticlesPerPage { get; set; }
        public IList<Model.Domain.Blogs.BlogArticle> ArticlesForBlog { get; set; }
        public BlogNavBarViewModel NavBarModel { get; set; }
    }
}
