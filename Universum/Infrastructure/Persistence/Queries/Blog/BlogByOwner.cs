/*
 * Holds a filter expression that matches blogs whose Owner equals the username captured at
 * construction, for use wherever an IDomainQuery of Blog is accepted.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.Blogs;

namespace Universum.Infrastructure.Persistence.Queries.Blog
{
    public class BlogByOwner : IDomainQuery<Model.Domain.Blogs.Blog>
    {
        public BlogByOwner(string username)
        {
            Expression = b => b.Owner.Equals(username);
        }

        public Expression<Func<Model.Domain.Blogs.Blog, bool>> Expression { get; private set; }
    }
}
