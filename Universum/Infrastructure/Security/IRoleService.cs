using System.Security.Principal;

namespace Universum.Infrastructure.Security
{
    /// <summary>
    /// The IRoleService allow us to query for the roles for the current logged in user.
    ///  It is a very thin abstraction that allows us to keep the rest of our code agnostic 
    /// from the underlying API used to retrieve roles. It enables us to easily apply
    /// unit testing.
    /// </summary>
    public interface IRoleService
    {
        /// <summary>
        /// Determines whether the current principal is in the specified role.
        /// </summary>
        bool IsInRole(string roleName);
    }
}
