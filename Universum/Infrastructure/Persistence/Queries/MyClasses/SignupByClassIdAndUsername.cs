/*
 * Query object for the Signup rows of one user in one class, exposed as an expression tree so a
 * repository can translate it.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.Classes;
using Universum.Model.Domain.MyClasses;

namespace Universum.Infrastructure.Persistence.Queries.MyClasses
{
    public class SignupByClassIdAndUsername : IDomainQuery<Signup>
    {
        public SignupByClassIdAndUsername(Guid classId, string username)
        {
            // Both arguments are captured by the lambda, so each instance matches one fixed class
            // and username pair.
            Expression = it => it.ClassId == classId && it.Username == username;
        }

        public Expression<Func<Signup, bool>> Expression { get; private set; }
    }
}
