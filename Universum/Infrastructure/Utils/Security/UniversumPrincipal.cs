/*
 * Principal for the application that wraps an identity and resolves role checks through the
 * container.
 */
#region

using System.Security.Principal;
using System.Threading;
using System.Web;
using StructureMap;
using Universum.Infrastructure.Security;

#endregion

namespace Universum.Infrastructure.Utils.Security
{
    public class UniversumPrincipal : IPrincipal
    {
        private readonly IIdentity _identity;

        public UniversumPrincipal(IIdentity identity)
        {
            _identity = identity;
        }

        public IIdentity Identity
        {
            get { return _identity; }
        }

        public static UniversumPrincipal Current
        {
            get
            {
                // Prefers the web request's user and falls back to the thread principal outside a
                // request; either way the result is null when the principal is not a
                // UniversumPrincipal.
                if (HttpContext.Current != null)
                {
                    return HttpContext.Current.User as UniversumPrincipal;
                }
                else
                    return Thread.CurrentPrincipal as UniversumPrincipal;
            }
        }

        #region IPrincipal Members

        public bool IsInRole(string role)
        {
            // Only the role name is passed on, and the IRoleService is resolved from the
            // StructureMap container on every call.
            return ObjectFactory.GetInstance<IRoleService>().IsInRole(role);
        }

        #endregion
    }
}
