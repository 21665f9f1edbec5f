/*
 * Query object whose predicate matches Class entities with a given slug, exposed through
 * Expression for whatever evaluates IDomainQuery.
 */
using System;
using System.Linq.Expressions;
using Universum.Model;
using Universum.Model.Domain;
using Universum.Model.Domain.Blogs;
using Universum.Model.Domain.Classes;

namespace Universum.Infrastructure.Persistence.Queries.Classes
{
    public class ClassBySlug : IDomainQuery<Class>
    {
        private Expression<Func<Class, bool>> expression;

        public ClassBySlug(string slug)
        {
            // The slug is captured in the lambda and compared by exact equality.
            this.Expression = it => it.Slug == slug;
        }

        public Expression<Func<Class, bool>> Expression
        {
            get { return this.expression; }
            private set { this.expression = value; }
        }
    }
}
