/*
 * Registers StructureMap defaults for persistence: IUnitOfWork resolves through IDb4oUnitOfWork,
 * which maps to Db4oUnitOfWork, and IRepository maps to Db4oRepository.
 */
using StructureMap.Configuration.DSL;
using Universum.Infrastructure.Persistence;

namespace Universum.Config
{
	public class RepositoryRegistry : Registry
	{
		public RepositoryRegistry()
		{
			ForRequestedType<IUnitOfWork>()
				.TheDefault.Is.ConstructedBy(ctx => ctx.GetInstance<IDb4oUnitOfWork>());

			ForRequestedType<IDb4oUnitOfWork>()
				.TheDefaultIsConcreteType<Db4oUnitOfWork>();

			ForRequestedType<IRepository>()
				.TheDefaultIsConcreteType<Db4oRepository>();
		}
	}
}
