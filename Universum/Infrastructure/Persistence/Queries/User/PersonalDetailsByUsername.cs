/*
 * Query that selects the personal details whose Username equals the given username, held as a
 * filter expression.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;

namespace Universum.Infrastructure.Persistence.Queries.User
{
    public class PersonalDetailsByUsername : IDomainQuery<PersonalDetails>
    {
        public PersonalDetailsByUsername(string username)
        {
            Expression = it => it.Username == username;
        }

        public Expression<Func<PersonalDetails, bool>> Expression { get; private set; }

    }
}
