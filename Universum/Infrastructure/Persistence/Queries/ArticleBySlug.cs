using System;
using System.Linq.Expressions;

using Universum.Model.Domain;

namespace Universum.Infrastructure.Persistence.Queries
{
	public class ArticleBySlug : IDomainQuery<Article>
	{
		public ArticleBySlug(string slug)
		{
			// Slug matching ignores case in the invariant culture, so "My-Post" and "my-post"
			// select the same article. An article stored with no slug, such as a QuestionIT reply,
			// matches none.
			Expression = article => article.Slug != null && article.Slug.Equals(slug, StringComparison.InvariantCultureIgnoreCase);
		}

		#region IDomainQuery<Article> Members

		public Expression<Func<Article, bool>> Expression { get; private set; }

		#endregion
	}
}
