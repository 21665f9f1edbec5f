using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.Blogs;

namespace Universum.Infrastructure.Persistence.Queries.Blog
{
    /// <summary>
    /// Query for the articles that belong to one blog, matched by the blog's ID.
    /// </summary>
    public class BlogArticleByBlogId : IDomainQuery<BlogArticle>
    {
        public BlogArticleByBlogId(Guid blogId)
        {
            Expression = it => it.BlogId == blogId;
        }

        public Expression<Func<BlogArticle, bool>> Expression { get; private set; }
    }
}
