using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.Classes;

namespace Universum.Infrastructure.Persistence.Queries.Classes
{
    public class PageArticleBySlug : IDomainQuery<PageArticle>
    {
        /// <summary>
        /// The slug is captured by the lambda, so each instance matches only page articles whose
        /// Slug equals the slug it was built with.
        /// </summary>
        public PageArticleBySlug(string slug)
        {
            Expression = it => slug == it.Slug;
        }

        public Expression<Func<PageArticle, bool>> Expression { get; private set; }
    }
}
