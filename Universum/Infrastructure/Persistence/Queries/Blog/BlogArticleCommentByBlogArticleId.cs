/*
 * Builds a filter that matches blog article comments whose BlogArticleId equals the given id, kept
 * as an expression tree rather than a compiled delegate.
 */
using System;
using Universum.Model.Domain;
using Universum.Model.Domain.Blogs;
using System.Linq.Expressions;

namespace Universum.Infrastructure.Persistence.Queries.Blog
{
    public class BlogArticleCommentByBlogArticleId : IDomainQuery<BlogCommentArticle>
    {
        public BlogArticleCommentByBlogArticleId(Guid id)
        {
			Expression = b => id.Equals(b.BlogArticleId); 
        }

        public Expression<Func<BlogCommentArticle, bool>> Expression { get; private set; }
    }
}
