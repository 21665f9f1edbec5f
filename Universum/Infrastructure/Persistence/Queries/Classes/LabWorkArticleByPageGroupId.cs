/*
 * Query object whose expression selects lab work articles by their page group ID, for passing to
 * the repository's Query.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.Classes;

namespace Universum.Infrastructure.Persistence.Queries.Classes
{
    public class LabWorkArticleByPageGroupId : IDomainQuery<LabWorkArticle>
    {
        private Expression<Func<LabWorkArticle, bool>> _expression;
        public LabWorkArticleByPageGroupId(Guid pageGroupId)
        {
            // The page group ID is captured in the lambda, so each instance filters on the value
            // it was built with.
            Expression = it => it.PageGroupId == pageGroupId;
        }
        public Expression<Func<LabWorkArticle, bool>> Expression
        {
            get { return _expression; }
            private set { _expression = value; }
        }
    }
}
