/*
 * Disposable unit of work: initialize first, then commit or roll back.
 */
using System;

namespace Universum.Infrastructure.Persistence
{
    public interface IUnitOfWork : IDisposable
    {
        void Initialize();

        void Commit();

        void Rollback();
    }
}
