/*
 * Stored blog; the blog service finds it by Owner.
 */
namespace Universum.Model.Domain.Blogs
{
    public class Blog : DomainEntity
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Owner { get; set; }
    }
}
