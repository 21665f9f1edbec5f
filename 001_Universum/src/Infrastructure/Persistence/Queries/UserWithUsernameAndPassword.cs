using System;
using System.Linq.Expressions;
using Universum.Model.Domain;

namespace Universum.Infrastructure.Persistence.Queries
{
    public class UserWithUsernameAndPassword : IDomainQuery<Model.Domain.User>
    {
        public UserWithUsernameAndPassword(string username, string password)
        {
            Expression = user => user.Username == username && user.Password == password;
        }

        public Expression<Func<Model.Domain.User, bool>> Expression { get; private set; }
    }
}
