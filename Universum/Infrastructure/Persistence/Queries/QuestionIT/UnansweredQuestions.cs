/*
 * Query that selects the questions whose Answered flag is false, held as an expression built once
 * in the constructor.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.QuestionIT;

namespace Universum.Infrastructure.Persistence.Queries.QuestionIT
{
    public class UnansweredQuestions : IDomainQuery<Question>
    {
        public UnansweredQuestions()
        {
            Expression = it => it.Answered == false;
        }

        public Expression<Func<Question, bool>> Expression { get; private set; }
    }
}
