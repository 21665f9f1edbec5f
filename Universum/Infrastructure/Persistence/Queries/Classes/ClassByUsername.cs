/*
 * Query object that selects every Class whose Owner equals a given username. The constructor
 * captures the username in a lambda and stores it once through the private setter, and the
 * repository applies the resulting expression as a Where filter.
 */
#region

using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.Classes;

#endregion

namespace Universum.Infrastructure.Persistence.Queries.Classes
{
    public class ClassByUsername : IDomainQuery<Class>
    {
        #region Fields

        private Expression<Func<Class, bool>> predicate;

        #endregion

        #region Constructors

        public ClassByUsername(String username)
        {
            Expression = a => a.Owner == username;
        }

        #endregion

        #region Implementation of IDomainQuery<Class>

        public Expression<Func<Class, bool>> Expression
        {
            get { return predicate; }
            private set { predicate = value; }
        }

        #endregion
    }
}
