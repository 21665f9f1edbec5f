/*
 * Registers the default concrete service for each model service interface, and fills IPrincipal
 * properties on built objects through the PrincipalInstance from SecurityRegistry, so services see
 * the current request's user.
 */
using System.Security.Principal;
using StructureMap.Configuration.DSL;
using Universum.Infrastructure.Utils;
using Universum.Model.Services;
using Universum.Model.Services.Personals;

namespace Universum.Config
{
	public class ServicesRegistry : Registry
	{
		public ServicesRegistry()
		{
			// Setter injection: every IPrincipal-typed property on an object StructureMap builds
			// is filled, not only constructor arguments.
			FillAllPropertiesOfType<IPrincipal>().TheDefault.Is.Instance(new PrincipalInstance());
			ForRequestedType<IFileService>()
				.TheDefaultIsConcreteType<FileService>();

			ForRequestedType<IFriendlyUrlService>()
				.TheDefaultIsConcreteType<FriendlyUrlServiceImpl>();

			ForRequestedType<IPathConfigurationService>()
				.TheDefaultIsConcreteType<PathConfigurationService>();

			ForRequestedType<IPersonalService>()
				.TheDefaultIsConcreteType<PersonalServiceImpl>();

			ForRequestedType<IRssService>()
				.TheDefaultIsConcreteType<RssServiceImpl>();

			ForRequestedType<IResourceService>()
				.TheDefaultIsConcreteType<FileResourceService>();
		}
	}
}
