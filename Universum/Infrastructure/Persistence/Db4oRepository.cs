/*
 * Implements the generic repository over a db4o object container reached through the injected unit
 * of work. Every method works on the unit of work's Client and then calls Commit, so each store,
 * delete or query is followed by a commit before it returns. Reads start from Cast<ENTITY>() on
 * the container and narrow it with LINQ, with an IDomainQuery supplying the filter expression.
 */
#region

using System;
using System.Linq;
using System.Linq.Expressions;
using Db4objects.Db4o.Linq;
using Universum.Model.Domain;

#endregion

namespace Universum.Infrastructure.Persistence
{
    public class Db4oRepository : IRepository
    {
        private readonly IDb4oUnitOfWork _unitOfWork;

        public Db4oRepository(IDb4oUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        #region Implementation of IRepository

        public void SaveOrUpdate<ENTITY>(ENTITY entity) where ENTITY : DomainEntity
        {
            _unitOfWork.Client.Store(entity);
            _unitOfWork.Commit();
        }

        public ENTITY Load<ENTITY>(Guid id) where ENTITY : DomainEntity
        {
            // FirstOrDefault makes a missing ID yield null rather than an exception.
            var item = _unitOfWork.Client.Cast<ENTITY>().Where(e => e.ID == id).FirstOrDefault();
            _unitOfWork.Commit();

            return item;
        }

        public IQueryable<ENTITY> Query<ENTITY>() where ENTITY : DomainEntity
        {
            var toReturn = _unitOfWork.Client.Cast<ENTITY>().AsQueryable();
            _unitOfWork.Commit();

            return toReturn;
        }

        public IQueryable<ENTITY> Query<ENTITY>(IDomainQuery<ENTITY> whereQuery) where ENTITY : DomainEntity
        {
            var result = _unitOfWork.Client.Cast<ENTITY>().AsQueryable().Where(whereQuery.Expression);
            _unitOfWork.Commit();

            return result;
        }

        public void Remove<ENTITY>(ENTITY entity) where ENTITY : DomainEntity
        {
            _unitOfWork.Client.Delete(entity);
            _unitOfWork.Commit();
        }

        public IQueryable<ENTITY> QueryPaged<ENTITY>(int pageIndex, int pageSize) where ENTITY : DomainEntity
        {
            // Pages are zero-based: pageIndex 2 with pageSize 10 skips 20 items and takes items 21
            // to 30.
            int skip = pageIndex*pageSize;
            var toReturn = _unitOfWork.Client.Cast<ENTITY>().AsQueryable().Skip(skip).Take(pageSize);
            _unitOfWork.Commit();

            return toReturn;
        }

        public IQueryable<ENTITY> QueryPaged<ENTITY>(IDomainQuery<ENTITY> whereQuery, int pageIndex, int pageSize)
            where ENTITY : DomainEntity
        {
            int skip = pageIndex*pageSize;
            // The filter runs before Skip and Take, so paging counts only the matching entities.
            var toReturn = _unitOfWork.Client.Cast<ENTITY>().AsQueryable().Where(whereQuery.Expression).Skip(skip).Take(
                pageSize);
            _unitOfWork.Commit();

            return toReturn;
        }

        #endregion
    }
}
