using System;
using System.Linq.Expressions;

namespace Universum.Domain.DomainQueries
{
	public class ArticleBySlugAndUsername : IDomainQuery<Article>
	{
		public ArticleBySlugAndUsername(string username, string slug)
		{
			// Both sub-queries are compiled and run for each article, so the article must match
			// the user and the slug.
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
