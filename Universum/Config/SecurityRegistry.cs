/*
 * Maps the security interfaces to their concrete services and makes IPrincipal resolve through
 * PrincipalInstance, which reads the current request's user each time an instance is built.
 */
using System.Security.Principal;
using StructureMap.Configuration.DSL;
using StructureMap.Pipeline;
using Universum.Infrastructure.Security;

namespace Universum.Config
{
	public class SecurityRegistry : Registry
	{
		public SecurityRegistry()
		{
			ForRequestedType<IAuthentication>()
				.TheDefaultIsConcreteType<FormsAuthenticationService>();

			ForRequestedType<IMembershipService>()
				.TheDefaultIsConcreteType<UserMembershipService>();

			ForRequestedType<IRoleService>()
				.TheDefaultIsConcreteType<RoleServiceImpl>();

			InstanceOf<IPrincipal>()
				.IsThis(new PrincipalInstance());
		}
	}

	//the IPrincipal is just not correctly taken from the HttpContext, so this is hack
	internal class PrincipalInstance : Instance
	{
		protected override object build(System.Type pluginType, global::StructureMap.BuildSession session)
		{
			// Read at build time, so it only has a value while a web request is being served;
			// outside one HttpContext.Current is null.
			return System.Web.HttpContext.Current.User;
		}

		protected override string getDescription()
		{
			return "Returns the current principal from the HttpContext";
		}
	}
}
