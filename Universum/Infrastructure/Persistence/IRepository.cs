using System;
using System.Linq;
using System.Linq.Expressions;
using Universum.Model.Domain;

namespace Universum.Infrastructure.Persistence
{
    /// <summary>
    /// All entities are keyed by Guid through DomainEntity. The IDomainQuery overloads take their
    /// filter from the query's Expression.
    /// </summary>
    public interface IRepository
    {
        /// <summary>
        /// Insert/Update entities that can be mapped to a database table.
        /// Used for entities that haven't been already been stored on database.
        /// </summary>
        void SaveOrUpdate<ENTITY>(ENTITY entity) where ENTITY : DomainEntity;

        // Load and queries for entities that can be mapped to a database table.

        ENTITY Load<ENTITY>(Guid id) where ENTITY : DomainEntity;

        IQueryable<ENTITY> Query<ENTITY>() where ENTITY : DomainEntity;

        /// <summary>
        /// pageIndex and pageSize have the same meaning as in the filtered overload below.
        /// </summary>
        IQueryable<ENTITY> QueryPaged<ENTITY>(int pageIndex, int pageSize) where ENTITY : DomainEntity;

        IQueryable<ENTITY> Query<ENTITY>(IDomainQuery<ENTITY> whereQuery) where ENTITY : DomainEntity;

        IQueryable<ENTITY> QueryPaged<ENTITY>(IDomainQuery<ENTITY> whereQuery, int pageIndex, int pageSize)
            where ENTITY : DomainEntity;

        void Remove<ENTITY>(ENTITY entity) where ENTITY : DomainEntity;
    }
}
