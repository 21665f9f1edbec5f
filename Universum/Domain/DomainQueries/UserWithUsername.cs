/*
 * Builds a predicate selecting users whose Username equals the given name, case-sensitively; a
 * user with a null Username throws when it runs.
 */
using System;
using Universum.Model.Domain;
using System.Linq.Expressions;

namespace Universum.Domain.DomainQueries
{
	public class UserWithUsername : IDomainQuery<User>
	{
		public UserWithUsername(string username)
		{
			Expression = user => user.Username.Equals(username);
		}

		#region IDomainQuery<User> Members

		public Expression<Func<User, bool>> Expression { get; private set; }

		#endregion
	}
}
