/*
 * Extends the unit of work with direct access to the db4o object container.
 */
using Db4objects.Db4o;

namespace Universum.Persistence
{
	public interface IDb4oUnitOfWork : IUnitOfWork
	{
		IObjectContainer Client { get; }
	}
}
