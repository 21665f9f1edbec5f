/*
 * Exposes the object container held by Db4oHttpModule as a unit of work, forwarding commit,
 * rollback and dispose to it; Initialize does nothing.
 */
using Db4objects.Db4o;
using Universum.Utils;

namespace Universum.Persistence
{
	public class Db4oUnitOfWork : IDb4oUnitOfWork
	{
		public IObjectContainer Client
		{
			get { return Db4oHttpModule.Client; }
		}

		#region IDb4oUnitOfWork Members
		public void Initialize()
		{

		}

		public void Commit()
		{
			Client.Commit();
		}

		public void Rollback()
		{
			Client.Rollback();
		}

		public void Dispose()
		{
			Client.Dispose();
		}
		#endregion
	}
}
