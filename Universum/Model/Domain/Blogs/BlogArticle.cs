/*
 * Article that also records the ID of its owning blog.
 */
using System;

namespace Universum.Model.Domain.Blogs
{
    public class BlogArticle : Article
    {
        public Guid BlogId { get; set; }
        
    }
}
