/*
 * Combines the username and slug predicates: an article matches only when both do, and because &&
 * short-circuits the slug test runs only after the username test passes.
 */
using System;
using System.Linq.Expressions;

using Universum.Model.Domain;

namespace Universum.Infrastructure.Persistence.Queries
{
	public class ArticleByUsernameAndSlug : IDomainQuery<Article>
	{
		public ArticleByUsernameAndSlug(string username, string slug)
		{
			Expression =
				article =>
					new ArticleByUsername(username).Expression.Compile()(article) &&
						new ArticleBySlug(slug).Expression.Compile()(article);
		}

		#region IDomainQuery<Article> Members

		public Expression<Func<Article, bool>> Expression { get; private set; }

		#endregion
	}
}
