/*
 * Contract for blog articles: creating, loading by id or slug, saving, removing by id, and saving
 * and listing an article's comments.
 */
using System;
using System.Collections.Generic;
using Universum.Model.Domain.Blogs;

namespace Universum.Model.Services.Blog
{
    public interface IBlogArticleService
    {
        BlogArticle Create();
        BlogArticle GetArticleById(Guid id);
        void RemoveArticleById(Guid id);
        void SaveOrUpdate(BlogArticle article);
        BlogArticle GetArticleBySlug(string slug);
        void SaveComment(BlogCommentArticle comment);
        IList<BlogCommentArticle> GetCommentsByArticleId(Guid guid);
    }
}
