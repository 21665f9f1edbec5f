/*
 * View model for showing a blog article together with its comments, a NextComment entry and a
 * ViewDataDictionary.
 */
#region

using System.Collections.Generic;
using System.Web.Mvc;
using Universum.Model.Domain.Blogs;

#endregion

namespace Universum.Views.BlogArticle
{
    public class BlogArticleShowViewModel
    {
        public Model.Domain.Blogs.BlogArticle Article { get; set; }
        public IList<BlogCommentArticle> Comments { get; set; }
        public BlogCommentArticle NextComment { get; set; }
        public ViewDataDictionary ViewData { get; set; }
    }
}
