/*
 * Builds a predicate selecting articles whose Username equals the given name, compared with
 * case-sensitive string equality.
 */
using System;
using Universum.Model.Domain;
using System.Linq.Expressions;

namespace Universum.Domain.DomainQueries
{
	public class ArticleByUsername : IDomainQuery<Article>
	{
		public ArticleByUsername(string username)
		{
			Expression = article => article.Username == username;
		}

		#region IDomainQuery<Article> Members

		public Expression<Func<Article, bool>> Expression { get; private set; }

		#endregion
	}
}
