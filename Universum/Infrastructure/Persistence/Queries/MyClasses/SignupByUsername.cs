/*
 * Wraps a username into an expression-tree predicate over Signup, set once in the constructor and
 * read through the Expression property.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.MyClasses;

namespace Universum.Infrastructure.Persistence.Queries.MyClasses
{
    public class SignupByUsername : IDomainQuery<Signup>
    {
        public SignupByUsername(string username)
        {
            Expression = it => it.Username == username;
        }

        public Expression<Func<Signup, bool>> Expression { get; private set; }
    }

}
