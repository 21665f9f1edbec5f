using System.Security.Principal;
using StructureMap.Configuration.DSL;
using Universum.Services;

namespace Universum.Config
{
	public class ServicesRegistry : Registry
	{
		public ServicesRegistry()
		{
			// Properties of type IPrincipal on built objects are filled with the current request's
			// user.
			FillAllPropertiesOfType<IPrincipal>().TheDefault.Is.Instance(new PrincipalInstance());
			ForRequestedType<IFileService>()
				.TheDefaultIsConcreteType<FileService>();

			ForRequestedType<ISlugService>()
				.TheDefaultIsConcreteType<SlugService>();
		}
	}
}
