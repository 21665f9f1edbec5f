using System;

namespace Universum.Model.Domain
{
    /// <summary>
    /// Base of every stored entity; the caller assigns the ID.
    /// </summary>
    public class DomainEntity
    {
        public Guid ID { get; set; }
    }
}
