/*
 * Declares a question and answer board's operations: paging and filtering questions, creating,
 * saving and removing questions and replies, and toggling offensive, answered and rating flags.
 * Questions are looked up by Guid or by a string slug.
 */
using System;
using System.Collections.Generic;
using Universum.Model.Domain.QuestionIT;

namespace Universum.Model.Services.QuestionIt
{
    public interface IQuestionService
    {
        int GetQuestionsCount();
        /// <summary>
        /// Takes a page index and page size, whereas the filtered listings below take a start
        /// index; callers must pass the matching kind.
        /// </summary>
        IList<Question> GetQuestionsFor(int pageIndex, int pageSize);
        Question CreateQuestion();
        void SaveOrUpdate(Question question);
        Question GetQuestionById(Guid guid);
        Question GetQuestionBySlug(string id);
        IList<QuestionReply> GetRepliesFor(Guid guid);
        QuestionReply GetNewReplyFor(Guid guid);
        void SaveOrUpdateReply(QuestionReply reply);
        QuestionReply GetQuestionReplyById(Guid id);
        void RemoveQuestionReply(QuestionReply questionReply);
        void RemoveQuestion(Question question);
        /// <summary>
        /// Question offensive marks carry a username, while the reply variants take none.
        /// </summary>
        void MarkQuestionAsOffensive(Question question, string byUsername);
        void UnMarkQuestionAsOffensive(Question question, string byUsername);
        void UnMarkQuestionReplyAsOffensive(QuestionReply reply);
        void MarkQuestionReplyAsOffensive(QuestionReply reply);
        void MarkQuestionAsAnswered(Question question);
        void MarkQuestionReplyAsAnswer(QuestionReply reply);
        void UnMarkQuestionAsAnswered(Question question);
        void UnMarkQuestionReplyAsAnswer(QuestionReply reply);
        void PlusRatingOnQuestion(Guid id, string byUsername);
        void MinusRatingOnQuestion(Guid id, string byUsername);
        IList<Question> GetUnansweredQuestions(int startIndex, int questionsPerPage);
        IList<Question> GetHottestQuestions(int startIndex, int questionsPerPage);
        IList<Question> GetAnsweredQuestions(int startIndex, int questionsPerPage);
        IList<Question> GetOffensiveQuestionsFor(int startIndex, int questionsPerPage);
        /// <summary>
        /// Takes only an id and no username, unlike the per-user unmark above.
        /// </summary>
        void UnMarkQuestionAsOffensiveBySuperUser(Guid id);
    }
}
