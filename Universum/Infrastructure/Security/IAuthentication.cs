/*
 * Contract for signing a user in, optionally persistently, and out.
 */
namespace Universum.Infrastructure.Security
{
    public interface IAuthentication
    {
        void SignIn(string userName, bool createPersistentCookie);

        void SignOut();
    }
}
