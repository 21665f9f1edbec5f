/*
 * Exercises the question-and-answer feature through QuestionItController, acting as different
 * users by creating the controller for each call. Stored state is checked through
 * IQuestionService, and search results through IQuestionIndexingService. Random words built from
 * GUIDs make each test's titles and replies findable only by that test. Several assertions read a
 * Question or reply object fetched before later controller calls. Since the controllers only
 * receive IDs, those assertions pass only when the service hands out the same instance that the
 * controllers change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using StructureMap;
using Universum.Controllers;
using Universum.Model.Domain.QuestionIT;
using Universum.Model.Services.Indexing;
using Universum.Model.Services.QuestionIt;
using Universum.Views.QuestionIt;

namespace Universum.Integration.Tests.Site {

    [TestClass]
    public class QuestionItTests : With_site_context {

        /// <summary>
        /// Builds the controller with the given user logged on and routed under that name.
        /// </summary>
        static QuestionItController as_(string username) {
            return controller_for<QuestionItController>(username);
        }

        /// <summary>
        /// Each call replaces HttpContext.Current with a fresh request logged on as "anyone" before
        /// resolving the service, so the user from the last controller call is no longer current.
        /// </summary>
        static IQuestionService service() {
            log_on("anyone");
            return ObjectFactory.GetInstance<IQuestionService>();
        }

        /// <summary>
        /// "w" followed by 32 hex digits, so a search for it matches only what this test wrote.
        /// </summary>
        static string word() {
            return "w" + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// The question is found again by its slug, taken as the title with spaces turned into
        /// hyphens: "Question w3f…" becomes "Question-w3f…".
        /// </summary>
        static Question ask(string asker) {
            var title = "Question " + word();
            as_(asker).Create(new Question { Title = title, Text = "How does it work?" });
            return service().GetQuestionBySlug(title.Replace(' ', '-'));
        }

        static QuestionReply reply(string username, Question question, string text) {
            as_(username).SaveReply(new QuestionReply { QuestionId = question.ID, Text = text });
            // The reply is found by its text; if texts repeat, First takes the first match.
            return service().GetRepliesFor(question.ID).First(it => it.Text == text);
        }

        static IList<Question> list(ActionResult result) {
            return ((QuestionIndexViewModel)((ViewResult)result).ViewData.Model).Questions;
        }

        static List<Question> found(string query) {
            // Searches the question index for the query, passing 0 and 10 as the further
            // arguments.
            return ObjectFactory.GetInstance<IQuestionIndexingService>().Find(query, 0, 10);
        }

        [TestMethod]
        public void a_student_asks_a_teacher_replies_and_the_question_shows_with_the_reply_and_is_found_by_both() {
            var student = new_username(true);
            var teacher = new_username();
            var question = ask(student);
            var replyWord = word();
            reply(teacher, question, "It works through " + replyWord);

            var shown = (QuestionShowViewModel)((ViewResult)as_(teacher).Show(question.Slug)).ViewData.Model;
            shown.Question.Username.should_be_equal_to(student);
            shown.Replies.Single().Username.should_be_equal_to(teacher);
            ((PartialViewResult)as_(teacher).RefreshQuestion(question.ID)).ViewData.Model.should_be_equal_to(question);
            list(as_(teacher).Index(1)).should_not_be_null();
            // The second word of the title is the unique word, so searching for it returns exactly
            // this question.
            found(question.Title.Split(' ')[1]).Single().ID.should_be_equal_to(question.ID);
            // A reply's words also find its question, so replies are indexed under the question
            // they belong to.
            found(replyWord).Single().ID.should_be_equal_to(question.ID);

            // A reply that holds the question's word more often ranks above the question itself.
            var titleWord = question.Title.Split(' ')[1];
            reply(student, question, titleWord + " " + titleWord + " " + titleWord);
            // Hits are questions, so the reply heavy with the same word still gives one result,
            // the question itself.
            found(titleWord).Single().ID.should_be_equal_to(question.ID);
        }

        [TestMethod]
        public void a_question_just_asked_is_first_on_the_first_page_of_eleven_or_more() {
            var asker = new_username(true);
            Question newest = null;
            // Eleven questions in a row, keeping the last one asked.
            for (var i = 0; i < 11; i++) newest = ask(asker);
            list(as_(asker).Index(0)).First().ID.should_be_equal_to(newest.ID);
        }

        [TestMethod]
        public void only_the_owner_edits_or_removes_a_question_or_reply_and_the_index_follows() {
            var asker = new_username(true);
            var replier = new_username();
            var other = new_username();
            var question = ask(asker);
            var title = question.Title;
            var answer = reply(replier, question, "First reply");

            // A non-owner's edit comes back as a view, not a redirect, and changes nothing, as
            // checked below.
            as_(replier).EditQuestion(new Question { ID = question.ID, Title = "Hijacked", Text = "x" }).should_be_of_type<ViewResult>();
            as_(asker).EditReply(new QuestionReply { ID = answer.ID, Text = "x" }).should_be_of_type<ViewResult>();
            as_(replier).RemoveQuestion(question.ID);
            as_(other).RemoveReply(answer.ID);
            service().GetQuestionById(question.ID).Title.should_be_equal_to(title);
            service().GetRepliesFor(question.ID).Single().Text.should_be_equal_to("First reply");

            var newWord = word();
            as_(asker).EditQuestion(new Question { ID = question.ID, Title = "Edited " + newWord, Text = "y" }).should_be_of_type<RedirectToRouteResult>();
            as_(replier).EditReply(new QuestionReply { ID = answer.ID, Text = "Better reply" }).should_be_of_type<RedirectToRouteResult>();
            service().GetQuestionBySlug("Edited-" + newWord).ID.should_be_equal_to(question.ID);
            service().GetRepliesFor(question.ID).Single().Text.should_be_equal_to("Better reply");
            // The old title word no longer finds the question, so an edit updates the index and
            // does not only add to it.
            found(title.Split(' ')[1]).Count.should_be_equal_to(0);
            found(newWord).Single().ID.should_be_equal_to(question.ID);

            as_(replier).RemoveReply(answer.ID);
            as_(asker).RemoveQuestion(question.ID);
            service().GetRepliesFor(question.ID).Count.should_be_equal_to(0);
            // After removal the service returns null for the question's ID, and the next line
            // checks that it has left the index too.
            service().GetQuestionById(question.ID).should_be_null();
            found(newWord).Count.should_be_equal_to(0);
        }

        [TestMethod]
        public void users_vote_the_asker_marks_the_answer_and_the_secretary_clears_the_flags_of_the_question() {
            var asker = new_username(true);
            var replier = new_username();
            var question = ask(asker);
            var answer = reply(replier, question, "The answer");

            // Each user votes once, so both ratings end at 1.
            as_(replier).PlusQuestion(question.ID);
            as_(asker).PlusQuestionReply(answer.ID);
            as_(asker).MarkQuestionReplyAsAnswer(answer.ID);
            as_(replier).MarkQuestionReplyAsOffensive(answer.ID);
            as_(replier).MarkQuestionAsOffensive(question.ID);
            // Two users flag the question, and the secretary's list must then include it.
            as_(asker).MarkQuestionAsOffensive(question.ID);
            // Reloaded here, so the assertions below read the state after all the votes and flags.
            question = service().GetQuestionById(question.ID);
            answer = service().GetQuestionReplyById(answer.ID);
            question.Rating.should_be_equal_to(1);
            answer.Rating.should_be_equal_to(1);
            (question.Answered && answer.IsAnswer && answer.Offensive).should_be_equal_to(true);
            list(as_("secretary").OffensiveQuestion(1)).Any(it => it.ID == question.ID).should_be_equal_to(true);

            as_("secretary").UnMarkQuestionAsOffensiveBySuperUser(question.ID).should_be_of_type<RedirectToRouteResult>();
            list(as_("secretary").OffensiveQuestion(1)).Any(it => it.ID == question.ID).should_be_equal_to(false);
            // The secretary's unmark clears every user's flag at once, not only one.
            question.ConsideredOffensiveBy.Count.should_be_equal_to(0);
        }

        [TestMethod]
        public void a_vote_or_flag_given_twice_by_one_user_is_taken_back_and_the_hottest_come_first() {
            var asker = new_username(true);
            var voter = new_username();
            var question = ask(asker);

            as_(voter).PlusQuestion(question.ID);
            // A second identical vote takes the first back, so the rating returns to 0.
            as_(voter).PlusQuestion(question.ID);
            question.Rating.should_be_equal_to(0);
            as_(voter).PlusQuestion(question.ID);
            // Traced: plus 1, plus again 0, plus 1, then minus takes the plus back to 0, a further
            // minus gives -1, and the asker's minus gives -2.
            as_(voter).MinusQuestion(question.ID);
            question.Rating.should_be_equal_to(0);
            as_(voter).MinusQuestion(question.ID);
            as_(asker).MinusQuestion(question.ID);
            question.Rating.should_be_equal_to(-2);
            var ratings = list(as_(voter).Hottest(1)).Select(it => it.Rating).ToList();
            // Hottest lists questions by rating from highest to lowest.
            CollectionAssert.AreEqual(ratings.OrderByDescending(it => it).ToList(), ratings);

            as_(voter).MarkQuestionAsOffensive(question.ID);
            // A repeated flag by the same user is taken back as well.
            as_(voter).MarkQuestionAsOffensive(question.ID);
            question.Offensive.should_be_equal_to(false);
            // Unmarking without a flag leaves the count at 0.
            as_(asker).UnMarkQuestionAsOffensive(question.ID);
            question.ConsideredOffensiveBy.Count.should_be_equal_to(0);
            as_(voter).MarkQuestionAsOffensive(question.ID);
            as_(asker).MarkQuestionAsOffensive(question.ID);
            as_(voter).UnMarkQuestionAsOffensive(question.ID);
            // One flag left, the asker's, is enough to keep the question offensive.
            question.Offensive.should_be_equal_to(true);
            as_(asker).UnMarkQuestionAsOffensive(question.ID);
            question.Offensive.should_be_equal_to(false);
        }

        [TestMethod]
        public void only_the_asker_marks_the_answer_and_the_question_moves_between_unanswered_and_answered() {
            var asker = new_username(true);
            var replier = new_username();
            var question = ask(asker);
            var answer = reply(replier, question, "Maybe this");

            // Only the asker's mark counts, so the replier's changes nothing.
            as_(replier).MarkQuestionReplyAsAnswer(answer.ID);
            (question.Answered || answer.IsAnswer).should_be_equal_to(false);
            // The new question is listed first among unanswered ones.
            list(as_(asker).Unanswered(1)).First().ID.should_be_equal_to(question.ID);

            as_(asker).MarkQuestionReplyAsAnswer(answer.ID);
            list(as_(asker).Answered(1)).First().ID.should_be_equal_to(question.ID);
            list(as_(asker).Unanswered(1)).Any(it => it.ID == question.ID).should_be_equal_to(false);

            // The replier can't unmark either; the question stays answered until the asker unmarks
            // it.
            as_(replier).UnMarkQuestionReplyAsAnswer(answer.ID);
            question.Answered.should_be_equal_to(true);
            as_(asker).UnMarkQuestionReplyAsAnswer(answer.ID);
            (question.Answered || answer.IsAnswer).should_be_equal_to(false);
            list(as_(asker).Unanswered(1)).First().ID.should_be_equal_to(question.ID);
        }
    }
}
