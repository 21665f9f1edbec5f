/*
 * Wraps an entity filter as an expression tree for repository queries.
 */
using System;
using System.Linq.Expressions;

namespace Universum.Model.Domain
{
    public interface IDomainQuery<ENTITY> where ENTITY : DomainEntity
    {
        Expression<Func<ENTITY, bool>> Expression { get; }
    }
}
