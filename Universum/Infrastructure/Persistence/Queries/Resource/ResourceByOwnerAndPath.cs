/*
 * Query whose expression matches a resource by owner and path together, each compared exactly.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;

namespace Universum.Infrastructure.Persistence.Queries.Resource
{
    /// <summary>
    /// The full name is needed because this namespace's own last segment is Resource.
    /// </summary>
    public class ResourceByOwnerAndPath : IDomainQuery<Model.Domain.Resource>
    {
        public ResourceByOwnerAndPath(string owner, string path)
        {
            Expression = resource => resource.Owner == owner && resource.Path == path;
        }

        public Expression<Func<Model.Domain.Resource, bool>> Expression { get; private set; }
    }
}
