/*
 * Carries a Question, a list of QuestionReply items and one separate QuestionReply to a view; no
 * logic.
 */
using System.Collections.Generic;
using Universum.Model.Domain.QuestionIT;

namespace Universum.Views.QuestionIt
{
    public class QuestionShowViewModel
    {
        public Question Question { get; set; }
        public IList<QuestionReply> Replies { get; set; }
        public QuestionReply NewReply { get; set; }
    }
}
