/*
 * Extends the unit of work with the db4o object container it uses.
 */
using Db4objects.Db4o;
using System;

namespace Universum.Infrastructure.Persistence
{
    public interface 
        IDb4oUnitOfWork : IUnitOfWork, IDisposable
    {
        IObjectContainer Client { get; }
        
    }
}
