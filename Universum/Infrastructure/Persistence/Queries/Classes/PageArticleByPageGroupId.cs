using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.Classes;

namespace Universum.Infrastructure.Persistence.Queries.Classes
{
    /// <summary>
    /// Query for the page articles of one page group. Lab works are page articles too, so they
    /// match as well.
    /// </summary>
    public class PageArticleByPageGroupId : IDomainQuery<PageArticle>
    {
        private Expression<Func<PageArticle, bool>> _expression;
        public PageArticleByPageGroupId(Guid pageGroupId)
        {
            Expression = it => it.PageGroupId == pageGroupId;
        }
        public Expression<Func<PageArticle, bool>> Expression
        {
            get { return _expression; }
            private set { _expression = value; }
        }
    }
}
