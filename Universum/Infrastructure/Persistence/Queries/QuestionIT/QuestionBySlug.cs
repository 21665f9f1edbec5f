/*
 * Query that selects the questions whose Slug equals the given slug, held as an expression so it
 * can be applied to a question source.
 */
using System;
using System.Linq.Expressions;
using Universum.Model.Domain;
using Universum.Model.Domain.QuestionIT;

namespace Universum.Infrastructure.Persistence.Queries.QuestionIT
{
    public class QuestionBySlug : IDomainQuery<Question>
    {
        public QuestionBySlug(string slug)
        {
            Expression = it => it.Slug == slug;
        }

        public Expression<Func<Question, bool>> Expression { get; private set; }
    }
}
