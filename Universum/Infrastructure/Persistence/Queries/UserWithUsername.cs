/*
 * Holds an expression-tree predicate that matches users whose Username equals the given name; it
 * is fixed at construction.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;

namespace Universum.Infrastructure.Persistence.Queries
{
    public class UserWithUsername : IDomainQuery<Model.Domain.User>
    {
        public UserWithUsername(string username)
        {
            Expression = user => user.Username.Equals(username);
        }

        public Expression<Func<Model.Domain.User, bool>> Expression { get; private set; }
    }
}
