using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.Blogs;

namespace Universum.Infrastructure.Persistence.Queries.Blog
{
    /// <summary>
    /// Query matching the blog article whose slug equals the given value exactly, including case.
    /// </summary>
    public class BlogArticleBySlug : IDomainQuery<BlogArticle>
    {
        public BlogArticleBySlug(string slug)
        {
            Expression = it => it.Slug == slug;
        }

        public Expression<Func<BlogArticle, bool>> Expression { get; private set; }
    }
}
