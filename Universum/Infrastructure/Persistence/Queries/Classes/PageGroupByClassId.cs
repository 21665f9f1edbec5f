/*
 * Query object that selects the page groups whose ClassId equals the given id; the constructor
 * captures the id in the expression that a repository passes to Where.
 */
#region

using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.Classes;

#endregion

namespace Universum.Infrastructure.Persistence.Queries.Classes
{
    public class PageGroupByClassId : IDomainQuery<PageGroup>
    {
        private Expression<Func<PageGroup, bool>> predicate;

        public PageGroupByClassId(Guid id)
        {
            Expression = g => g.ClassId == id;
        }

        public Expression<Func<PageGroup, bool>> Expression
        {
            get { return predicate; }
            private set { predicate = value; }
        }
    }
}
