/*
 * Membership contract over ASP.NET membership types: password rules, credential checks, account
 * creation with a status result and password change.
 */
using System.Web.Security;

namespace Universum.Infrastructure.Security
{
    public interface IMembershipService
    {
        int MinPasswordLength { get; }
        bool ValidateUser(string userName, string password);
        MembershipCreateStatus CreateUser(string userName, string password, string email);
        bool ChangePassword(string userName, string oldPassword, string newPassword);
    }
}
