/*
 * Query object matching PageGroup records that belong to one class and sit directly under one
 * parent group, with both Guids fixed when it is built.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.Classes;

namespace Universum.Infrastructure.Persistence.Queries.Classes
{
    public class PageGroupsByClassIdAndParentGroupId : IDomainQuery<PageGroup>
    {
        private Expression<Func<PageGroup, bool>> _expression;
        public PageGroupsByClassIdAndParentGroupId(Guid classId, Guid parentGroupId)
        {
            // Both conditions must hold, so a group of the same class under another parent does
            // not match.
            Expression = it => it.ClassId == classId && it.ParentGroupId == parentGroupId;
        }
        public Expression<Func<PageGroup, bool>> Expression
        {
            get { return _expression; }
            private set { _expression = value; }
        }
    }
}
