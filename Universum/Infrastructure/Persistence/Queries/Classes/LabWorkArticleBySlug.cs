using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.Classes;

namespace Universum.Infrastructure.Persistence.Queries.Classes
{
    public class LabWorkArticleBySlug : IDomainQuery<LabWorkArticle>
    {
        private Expression<Func<LabWorkArticle, bool>> _expression;
        public LabWorkArticleBySlug(string slug)
        {
            Expression<Func<LabWorkArticle, bool>> query = it => it.Slug == slug;
            Expression = query;
        }
        public Expression<Func<LabWorkArticle, bool>> Expression
        {
            get { return _expression; }
            private set { _expression = value; }
        }
    }
}
