/*
 * Stored user account: username, password and email.
 */
namespace Universum.Model.Domain
{
    public class User : DomainEntity
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
    }
}
