/*
 * Query whose expression selects all sign-ups for one class; the class service removes these along
 * with the class.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.MyClasses;

namespace Universum.Infrastructure.Persistence.Queries.MyClasses
{
    public class SignupByClassId : IDomainQuery<Signup>
    {
        public SignupByClassId(Guid classId)
        {
            Expression = it => it.ClassId == classId;
        }

        public Expression<Func<Signup, bool>> Expression { get; private set; }
    }
}
