/*
 * Query object that finds a class's PageGroup named "Uncategorized", keyed by the class Guid given
 * to the constructor.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.Classes;

namespace Universum.Infrastructure.Persistence.Queries.Classes
{
    public class UncategorizedPageGroupByClassId : IDomainQuery<PageGroup>
    {
        private Expression<Func<PageGroup, bool>> _expression;
        public UncategorizedPageGroupByClassId(Guid id)
        {
            // Matching relies on the literal name, so a renamed group would no longer be found.
            Expression = it => it.ClassId == id && it.Name == "Uncategorized";
        }
        public Expression<Func<PageGroup, bool>> Expression
        {
            get { return _expression; }
            private set { _expression = value; }
        }
    }
}
