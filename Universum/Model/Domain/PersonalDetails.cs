/*
 * Stored profile description of the user named by Username.
 */
namespace Universum.Model.Domain
{
    public class PersonalDetails : DomainEntity
    {
        public string Username { get; set; }
        public string Description { get; set; }
    }
}
