/*
 * Forwards commit, rollback and dispose to the shared db4o container, which it reads from
 * Db4oHttpModule.Client on every access instead of holding its own reference.
 */
using Db4objects.Db4o.Linq;

using Universum.Infrastructure.Utils;

namespace Universum.Infrastructure.Persistence
{
    using Db4objects.Db4o;
    using Universum.Infrastructure.Persistence.Queries;

    public class Db4oUnitOfWork : IDb4oUnitOfWork
    {
        public IObjectContainer Client
        { get{ return Db4oHttpModule.Client; } }

        /// <summary>
        /// Does nothing; the container is already provided by the HTTP module.
        /// </summary>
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

    }
}
