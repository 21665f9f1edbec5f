/*
 * Query object selecting LabWorkArticle records whose Slug equals the given slug, held as an
 * expression the persistence layer can evaluate.
 */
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
            Expression = it => it.Slug == slug;
        }
        public Expression<Func<LabWorkArticle, bool>> Expression
        {
            get { return _expression; }
            private set { _expression = value; }
        }
    }
}
