/*
 * Query whose expression selects every submission made for one lab work, matched on
 * LabWorkArticleId against the given lab work ID.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.MyClasses;

namespace Universum.Infrastructure.Persistence.Queries.MyClasses
{
    public class LabWorkSubmissionByLabWorkId : IDomainQuery<LabWorkSubmission>
    {
        public LabWorkSubmissionByLabWorkId(Guid labWorkId)
        {
            Expression = it => it.LabWorkArticleId == labWorkId;
        }

        public Expression<Func<LabWorkSubmission, bool>> Expression { get; private set; }
    }
}
