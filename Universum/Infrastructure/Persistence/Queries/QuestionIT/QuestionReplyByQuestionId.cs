using System;
using Universum.Model.Domain.QuestionIT;
using System.Linq.Expressions;
using Universum.Model.Domain;

namespace Universum.Infrastructure.Persistence.Queries.QuestionIT
{
    public class QuestionReplyByQuestionId : IDomainQuery<QuestionReply>
    {
        /// <summary>
        /// The question id is captured in the lambda, so the predicate selects exactly the replies
        /// whose QuestionId equals that id.
        /// </summary>
        public QuestionReplyByQuestionId(Guid questionId)
        {
            Expression = it => it.QuestionId == questionId;
        }

        public Expression<Func<QuestionReply, bool>> Expression { get; private set; }
    }
}
