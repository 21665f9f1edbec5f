/*
 * Handles questions and replies in a question-and-answer area: it creates, pages, loads, saves and
 * removes them, and tracks per-user offensive flags, per-user votes and answered state. Saves and
 * removes of questions and replies also update the search index, while flag, vote and answer
 * changes write only to the repository. The owner principal is the source of the username on every
 * new question and reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries.QuestionIT;
using Universum.Model.Domain.QuestionIT;
using Universum.Model.Services.Indexing;

namespace Universum.Model.Services.QuestionIt
{

    public class QuestionServiceImpl : IQuestionService
    {
        IRepository _Repository;
        /// <summary>
        /// Only the identity name is read, to stamp the author on new questions and replies.
        /// </summary>
        IPrincipal _Owner;
        IQuestionIndexingService _QuestionIndexingService;

        public QuestionServiceImpl(IPrincipal owner, IRepository repository, IQuestionIndexingService questionIndexingService)
        {
            _Owner = owner;
            _Repository = repository;
            _QuestionIndexingService = questionIndexingService;
        }

        public int GetQuestionsCount()
        {
            var result = _Repository.Query<Question>().Count();
            // Clamps the count so callers never get a negative total.
            return Math.Max(0, result);
        }

        /// <summary>
        /// The page index is zero-based: pageIndex 2 with 10 per page skips 20 and returns items 21
        /// to 30, newest first.
        /// </summary>
        public IList<Question> GetQuestionsFor(int pageIndex, int resultsPerPage)
        {
            return _Repository.Query<Question>().OrderByDescending(it => it.Created)
                .Skip(pageIndex * resultsPerPage).Take(resultsPerPage).ToList();
        }

        public IList<QuestionReply> GetRepliesFor(Guid guid)
        {
            return _Repository.Query<QuestionReply>(new QuestionReplyByQuestionId(guid))
                .OrderByDescending(it => it.Created).ToList();
        }

        /// <summary>
        /// Returns an unsaved question; it reaches storage and the index only through SaveOrUpdate.
        /// Publish and Created come from two separate clock reads.
        /// </summary>
        public Question CreateQuestion()
        {
            return new Question
                       {
                           ID = Guid.NewGuid(),
                           Username = _Owner.Identity.Name,
                           Rating = 0,
                           Publish = DateTime.Now,
                           Created = DateTime.Now,
                           Answered = false,
                           Closed = false,
                           Offensive = false
                       };
        }

        public void SaveOrUpdate(Question question)
        {
            // The repository is written before the index, so an index failure leaves the question
            // stored.
            _Repository.SaveOrUpdate(question);
            _QuestionIndexingService.Update(question);
        }

        public Question GetQuestionById(Guid guid)
        {
            return _Repository.Load<Question>(guid);
        }

        public Question GetQuestionBySlug(string id)
        {
            // Returns the first match, or null when no question has that slug.
            return _Repository.Query<Question>(new QuestionBySlug(id)).FirstOrDefault();
        }

        /// <summary>
        /// Like CreateQuestion, this only builds the reply; SaveOrUpdateReply stores and indexes
        /// it.
        /// </summary>
        public QuestionReply GetNewReplyFor(Guid guid)
        {
            return new QuestionReply
                       {
                           QuestionId = guid,
                           Username = _Owner.Identity.Name,
                           Publish = DateTime.Now,
                           Created = DateTime.Now,
                           Rating = 0,
                           Offensive = false,
                           ID = Guid.NewGuid()
                       };
        }

        public void SaveOrUpdateReply(QuestionReply reply)
        {
            _Repository.SaveOrUpdate(reply);
            _QuestionIndexingService.Update(reply);
        }

        public QuestionReply GetQuestionReplyById(Guid id)
        {
            return _Repository.Load<QuestionReply>(id);
        }

        public void RemoveQuestionReply(QuestionReply questionReply)
        {
            _Repository.Remove(questionReply);
            _QuestionIndexingService.Remove(questionReply);
        }

        /// <summary>
        /// Replies go before the question itself, each removed from both the repository and the
        /// index.
        /// </summary>
        public void RemoveQuestion(Question question)
        {
            var replies = GetRepliesFor(question.ID);
            foreach (var reply in replies)
            {
                _Repository.Remove(reply);
                _QuestionIndexingService.Remove(reply);
            }
            _Repository.Remove(question);
            _QuestionIndexingService.Remove(question);
        }

        /// <summary>
        /// Acts as a toggle. If user A flags a question with no flags, the count becomes 1 and
        /// Offensive turns true. A second call by A removes that flag, the count drops to 0 and
        /// Offensive turns false.
        /// </summary>
        public void MarkQuestionAsOffensive(Question question, string byUsername)
        {
            handle_offensive_question(question, byUsername);
            question.Offensive = question.ConsideredOffensiveBy.Count > 0;
            _Repository.SaveOrUpdate(question);
        }

        /// <summary>
        /// Creates the flag list on first use. It then removes every entry by this user if any
        /// exists, or otherwise adds exactly one.
        /// </summary>
        void handle_offensive_question(Question question, string byUsername)
        {
            if (question.ConsideredOffensiveBy == null)
            {
                question.ConsideredOffensiveBy = new List<OffensiveQuestion>();
            }
            if (question.ConsideredOffensiveBy.Where(it => it.Username == byUsername).Count() > 0)
            {
                var consideredOffensive = question.ConsideredOffensiveBy.Where(it => it.Username == byUsername).ToList();
                consideredOffensive.ForEach(it => question.ConsideredOffensiveBy.Remove(it));
            }
            else
            {
                question.ConsideredOffensiveBy.Add(new OffensiveQuestion
                {
                    Username = byUsername,
                    QuestionId = question.ID,
                    ID = Guid.NewGuid()
                });
            }
        }

        /// <summary>
        /// Takes back only this user's flag; the question stays offensive while others flag it.
        /// </summary>
        public void UnMarkQuestionAsOffensive(Question question, string byUsername)
        {
            // The check keeps the toggle from adding a flag when this user has none to take back.
            if (question.ConsideredOffensiveBy != null && question.ConsideredOffensiveBy.Any(it => it.Username == byUsername))
                handle_offensive_question(question, byUsername);
            // The list may still be null when no one ever flagged the question, so the null check
            // keeps this from throwing.
            question.Offensive = question.ConsideredOffensiveBy != null && question.ConsideredOffensiveBy.Count > 0;
            _Repository.SaveOrUpdate(question);
        }

        /// <summary>
        /// A reply's flag is a single boolean with no record of who set it.
        /// </summary>
        public void UnMarkQuestionReplyAsOffensive(QuestionReply reply)
        {
            reply.Offensive = false;
            _Repository.SaveOrUpdate(reply);
        }

        public void MarkQuestionReplyAsOffensive(QuestionReply reply)
        {
            reply.Offensive = true;
            _Repository.SaveOrUpdate(reply);
        }

        public void MarkQuestionAsAnswered(Question question)
        {
            // Only the question is changed; no reply is marked as the answer here.
            question.Answered = true;
            _Repository.SaveOrUpdate(question);
        }

        public void MarkQuestionReplyAsAnswer(QuestionReply reply)
        {
            reply.IsAnswer = true;
            _Repository.SaveOrUpdate(reply);
        }

        /// <summary>
        /// Recomputes the state from the stored replies instead of forcing false. The question
        /// stays answered while any stored reply still has IsAnswer, so replies must be unmarked
        /// and saved first for it to become false.
        /// </summary>
        public void UnMarkQuestionAsAnswered(Question question)
        {
            var replies = _Repository.Query<QuestionReply>(new QuestionReplyByQuestionId(question.ID)).ToList();
            question.Answered = false;
            replies.ForEach(item => { if (item.IsAnswer)  question.Answered = true; });
            _Repository.SaveOrUpdate(question);
        }

        public void UnMarkQuestionReplyAsAnswer(QuestionReply reply)
        {
            reply.IsAnswer = false;
            _Repository.SaveOrUpdate(reply);
        }

        /// <summary>
        /// The rating moves by the vote added, or back by the vote the toggle takes back; an unknown
        /// id does nothing.
        /// </summary>
        public void PlusRatingOnQuestion(Guid id, string byUsername)
        {
            var question = _Repository.Load<Question>(id);
            if (question != null)
            {
                // Starting at rating 5, the first plus adds a +1 vote and gives 6; a second plus
                // removes that vote and returns -1, giving 5 again.
                question.Rating += handle_voted_by(id, byUsername, question, 1);
                _Repository.SaveOrUpdate(question);
            }
        }

        public void MinusRatingOnQuestion(Guid id, string byUsername)
        {
            var question = _Repository.Load<Question>(id);
            if (question != null)
            {
                // A minus after a plus by the same user removes the +1 vote and returns -1. The
                // rating goes back to its earlier value and no -1 vote is recorded, so a second
                // minus is needed to cast one.
                question.Rating += handle_voted_by(id, byUsername, question, -1);
                _Repository.SaveOrUpdate(question);
            }
        }

        /// <summary>
        /// Toggles one vote per user: with no vote by this user, one is added with the given
        /// points; with a vote, every entry by this user is removed whatever its points. Returns the
        /// change to the rating.
        /// </summary>
        static int handle_voted_by(Guid id, string byUsername, Question q, int points)
        {
            if (q.VotedBy == null)
            {
                q.VotedBy = new List<VoteQuestion>();
            }
            // Votes are counted per username, so each user holds at most one entry after a call.
            if (q.VotedBy.Where(it => it.Username == byUsername).Count() == 0)
            {
                q.VotedBy.Add(new VoteQuestion
                                  {
                                      Points = points,
                                      QuestionId = id,
                                      Username = byUsername,
                                      ID = Guid.NewGuid()
                                  });
                return points;
            }
            var taken = q.VotedBy.Where(it => it.Username == byUsername).ToList();
            taken.ForEach(it => q.VotedBy.Remove(it));
            // Negating the sum of the removed points undoes exactly what those votes added to the
            // rating.
            return -taken.Sum(it => it.Points);
        }

        public IList<Question> GetUnansweredQuestions(int startIndex, int questionsPerPage)
        {
            // The UnansweredQuestions query selects the questions, and they are paged newest
            // Publish first with a zero-based page index.
            return _Repository.
                Query<Question>(new UnansweredQuestions()).
                OrderByDescending(e => e.Publish).
                Skip(startIndex * questionsPerPage).
                Take(questionsPerPage).
                ToList();
        }

        public IList<Question> GetHottestQuestions(int startIndex, int questionsPerPage)
        {
            // No filter is applied: every question is ranked by rating, highest first.
            return _Repository.
                Query<Question>().
                OrderByDescending(e => e.Rating).
                Skip(startIndex * questionsPerPage).
                Take(questionsPerPage).
                ToList();
        }

        public IList<Question> GetAnsweredQuestions(int startIndex, int questionsPerPage)
        {
            return _Repository.
                Query<Question>().Where(e => e.Answered == true).
                OrderByDescending(e => e.Publish).
                Skip(startIndex * questionsPerPage).
                Take(questionsPerPage).
                ToList();
        }

        public IList<Question> GetOffensiveQuestionsFor(int startIndex, int questionsPerPage)
        {
            // Ascending order puts the lowest-rated offensive questions first.
            return _Repository.
                Query<Question>().Where(it => it.Offensive == true).
                OrderBy(e => e.Rating).
                Skip(startIndex * questionsPerPage).
                Take(questionsPerPage).
                ToList();
        }

        /// <summary>
        /// Clears every user's flag at once, unlike the per-user toggle, and turns Offensive off.
        /// </summary>
        public void UnMarkQuestionAsOffensiveBySuperUser(Guid id)
        {
            var question = _Repository.Load<Question>(id);
            question.Offensive = false;
            question.ConsideredOffensiveBy.Clear();
            _Repository.SaveOrUpdate(question);
        }
    }
}
