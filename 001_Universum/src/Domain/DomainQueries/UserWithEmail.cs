using System;
using System.Linq.Expressions;

namespace Universum.Domain.DomainQueries
{
	public class UserWithEmail : IDomainQuery<User>
	{
		public UserWithEmail(string email)
		{
			// Equals with no comparison argument is ordinal and case-sensitive.
			Expression = user => user.Email.Equals(email);
		}

		#region IDomainQuery<User> Members

		public Expression<Func<User, bool>> Expression { get; private set; }

		#endregion
	}
}
