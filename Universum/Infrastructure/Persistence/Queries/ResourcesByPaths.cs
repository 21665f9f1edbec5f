/*
 * Builds a predicate matching a resource when any given path ends with its Path, so "docs/a.pdf"
 * matches Path "a.pdf"; an empty list matches nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Universum.Model.Domain;

namespace Universum.Infrastructure.Persistence.Queries
{
	public class ResourcesByPaths : IDomainQuery<Model.Domain.Resource>
	{
		public ResourcesByPaths(IList<string> paths)
		{
			Expression = resource => paths.Any(path => path.EndsWith(resource.Path));
		}

		#region IDomainQuery<Model.Domain.Resource> Members

		public Expression<Func<Model.Domain.Resource, bool>> Expression { get; private set; }

		#endregion
	}
}
