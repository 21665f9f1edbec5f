/*
 * Implements the repository on the db4o object container exposed by the injected unit of work:
 * stores, deletes and queries go straight to that container, while Commit and Rollback stay on the
 * unit of work.
 */
using System;
using System.Linq;
using Universum.Domain;

namespace Universum.Persistence
{
	public class Db4oRepository : IRepository
	{
		private readonly IDb4oUnitOfWork _unitOfWork;

		public Db4oRepository(IDb4oUnitOfWork unitOfWork)
		{
			_unitOfWork = unitOfWork;
		}

		#region IRepository Members

		public void Save<ENTITY>(ENTITY entity) where ENTITY : DomainEntity
		{
			_unitOfWork.Client.Store(entity);
		}

		public ENTITY Load<ENTITY>(Guid id) where ENTITY : DomainEntity
		{
			// First throws InvalidOperationException when no stored entity has this id, instead of
			// returning null.
			return _unitOfWork.Client.Query<ENTITY>(e => e.ID.Equals(id)).First();
		}

		public IQueryable<ENTITY> Query<ENTITY>() where ENTITY : DomainEntity
		{
			return _unitOfWork.Client.Query<ENTITY>().AsQueryable();
		}

		public IQueryable<ENTITY> Query<ENTITY>(IDomainQuery<ENTITY> whereQuery)
			where ENTITY : DomainEntity
		{
			// The db4o query gets a delegate that compiles whereQuery.Expression and invokes it
			// for each candidate entity.
			return _unitOfWork.Client.Query<ENTITY>(entity => whereQuery.Expression.Compile()(entity)).AsQueryable();
		}

		public void Remove<ENTITY>(ENTITY entity) where ENTITY : DomainEntity
		{
			_unitOfWork.Client.Delete(entity);
		}
		#endregion
	}
}
