/*
 * Article posted as a reply to the question with QuestionId.
 */
using System;

namespace Universum.Model.Domain.QuestionIT
{
    public class QuestionReply : Article
    {
        public Guid QuestionId { get; set; }
        public bool IsAnswer { get; set; }
    }
}
