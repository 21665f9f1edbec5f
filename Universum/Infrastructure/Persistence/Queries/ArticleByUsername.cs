/*
 * Builds a filter matching articles whose Username equals the given name, kept as an expression
 * for the repository to evaluate.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;

namespace Universum.Infrastructure.Persistence.Queries
{
    public class ArticleByUsername : IDomainQuery<Article>
    {
        public ArticleByUsername(string username)
        {
            Expression = (article) => article.Username.Equals(username);
        }

        public Expression<Func<Article, bool>> Expression { get; private set; }
    }
}
