/*
 * Wraps ASP.NET forms authentication and the membership provider behind the IAuthentication and
 * IMembershipService interfaces. Sign-in and sign-out only set or clear the authentication cookie,
 * while account checks, creation and password changes go to one membership provider chosen when
 * the service is built.
 */
using System.Web.Security;

namespace Universum.Infrastructure.Security {
    public class FormsAuthenticationService : IAuthentication {
        public void SignIn(string userName, bool createPersistentCookie) {
            FormsAuthentication.SetAuthCookie(userName, createPersistentCookie);
        }

        public void SignOut() {
            FormsAuthentication.SignOut();
        }
    }


    public class AccountMembershipService : IMembershipService {
        private MembershipProvider _provider;

        public AccountMembershipService()
            : this(null) {
        }

        public AccountMembershipService(MembershipProvider provider) {
            // With no provider given, as the parameterless constructor does, the one configured
            // for the application through Membership.Provider is used.
            _provider = provider ?? Membership.Provider;
        }

        public int MinPasswordLength {
            get {
                return _provider.MinRequiredPasswordLength;
            }
        }

        public bool ValidateUser(string userName, string password) {
            return _provider.ValidateUser(userName, password);
        }

        public MembershipCreateStatus CreateUser(string userName, string password, string email) {
            MembershipCreateStatus status;
            // No password question, answer or provider key is passed and the account is created
            // already approved; success or the reason for failure comes back only through status.
            _provider.CreateUser(userName, password, email, null, null, true, null, out status);
            return status;
        }

        public bool ChangePassword(string userName, string oldPassword, string newPassword) {
            // Passing true also marks the user as online, updating the provider's last-activity
            // time.
            MembershipUser currentUser = _provider.GetUser(userName, true /* userIsOnline */);
            return currentUser.ChangePassword(oldPassword, newPassword);
        }
    }
}
