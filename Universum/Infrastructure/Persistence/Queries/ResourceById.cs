/*
 * Query object for the single Resource with a given Guid, built as an expression tree for
 * repository queries.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;

namespace Universum.Infrastructure.Persistence.Queries
{
    public class ResourceById : IDomainQuery<Model.Domain.Resource>
    {
        public ResourceById(Guid resourceId)
        {
            Expression = resource => resource.ID == resourceId;
        }

        public Expression<Func<Model.Domain.Resource, bool>> Expression { get; private set; }
    }
}
