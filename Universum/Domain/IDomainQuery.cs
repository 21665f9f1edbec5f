/*
 * Contract for a filter: an expression testing whether one domain entity matches.
 */
using System;
using Universum.Model.Domain;
using System.Linq.Expressions;

namespace Universum.Domain
{
	public interface IDomainQuery<ENTITY> where ENTITY : DomainEntity
	{
		Expression<Func<ENTITY, bool>> Expression { get; }
	}
}
