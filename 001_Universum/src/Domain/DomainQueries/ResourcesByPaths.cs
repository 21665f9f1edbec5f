using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Universum.Domain.DomainQueries
{
	public class ResourcesByPaths : IDomainQuery<Resource>
	{
		public ResourcesByPaths(IList<string> paths)
		{
			// Matches when any given path ends with the resource path, so "a/b/c.txt" matches a
			// resource with path "b/c.txt".
			Expression = resource => paths.Any(path => path.EndsWith(resource.Path));
		}

		#region IDomainQuery<Resource> Members

		public Expression<Func<Resource, bool>> Expression { get; private set; }

		#endregion
	}
}
