/*
 * Query whose expression selects one user's submissions for one lab work, narrowing the lab-work
 * match by the submitting username.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.MyClasses;

namespace Universum.Infrastructure.Persistence.Queries.MyClasses
{
    public class LabWorkSubmissionByLabWorkIdAndUsername : IDomainQuery<LabWorkSubmission>
    {
        public LabWorkSubmissionByLabWorkIdAndUsername(Guid labWorkId, string username)
        {
            // Both conditions must hold; the username match is exact and case-sensitive.
            Expression = it => it.LabWorkArticleId == labWorkId && it.Username == username;
        }

        public Expression<Func<LabWorkSubmission, bool>> Expression { get; private set; }
    }
}
