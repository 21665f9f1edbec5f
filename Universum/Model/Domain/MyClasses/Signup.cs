/*
 * Records that a user signed up for a class.
 */
using System;

namespace Universum.Model.Domain.MyClasses
{
    public class Signup : DomainEntity
    {
        public Guid ClassId { get; set; }
        public string Username { get; set; }
    }
}
