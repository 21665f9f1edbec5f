/*
 * Stored class; Slug is set once, on the first save, from ID and Name.
 */
namespace Universum.Model.Domain.Classes
{
    public class Class : DomainEntity
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
        public string Owner { get; set; }
        public string Slug { get; set; }
    }
}
