/*
 * Page group belonging to one class through ClassId; each saved class gets one named
 * Uncategorized.
 */
using System;

namespace Universum.Model.Domain.Classes
{
    public class PageGroup : DomainEntity
    {
        public string Name { get; set; }
        public Guid ClassId { get; set; }
        public Guid ParentGroupId { get; set; }
        public int Order { get; set; }
        public string Username { get; set; }
    }
}
