/*
 * Builds a predicate selecting the resource whose ID equals the given Guid, captured in the lambda
 * at construction.
 */
using System;
using Universum.Model.Domain;
using System.Linq.Expressions;

namespace Universum.Domain.DomainQueries
{
	public class ResourceById : IDomainQuery<Resource>
	{
		public ResourceById(Guid resourceId)
		{
			Expression = resource => resource.ID == resourceId;
		}

		#region IDomainQuery<Resource> Members

		public Expression<Func<Resource, bool>> Expression { get; private set; }

		#endregion
	}
}
