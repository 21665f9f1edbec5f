/*
 * Article subclass that carries the Guid of a blog article.
 */
using System;

namespace Universum.Model.Domain.Blogs
{
    public class BlogCommentArticle : Article
    {
        public BlogCommentArticle()
        {
        }

        public Guid BlogArticleId { get; set; }
    }
}
