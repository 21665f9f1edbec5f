/*
 * Builds a predicate selecting users whose Email equals the given address, case-sensitively; a
 * user with a null Email throws when the predicate runs.
 */
using System;
using System.Linq.Expressions;

using Universum.Model.Domain;

namespace Universum.Infrastructure.Persistence.Queries
{
	public class UserWithEmail : IDomainQuery<Model.Domain.User>
	{
		public UserWithEmail(string email)
		{
			Expression = user => user.Email.Equals(email);
		}

		#region IDomainQuery<Model.Domain.User> Members

		public Expression<Func<Model.Domain.User, bool>> Expression { get; private set; }

		#endregion
	}
}
