/*
 * Exercises the article, QuestionIT, feedback, search, re-indexing and RSS controllers end to end
 * against the container's repository and indexes. Content is written through controllers with form
 * collections. Private helpers read it back the same way: titles_of through the article list,
 * feedbacks through the secretary's list, found by following the search redirect, and may by
 * running the authorization filters by hand. Each test uses a fresh user name and a fresh random
 * word, so data left in the shared store by other tests cannot match its assertions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Xml.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using StructureMap;
using Universum.Infrastructure.Persistence;
using Universum.Controllers;
using Universum.Model.Domain;
using Universum.Model.Domain.Blogs;
using Universum.Model.Domain.Feedbacks;
using Universum.Model.Domain.QuestionIT;
using Universum.Model.Services.Classes;
using Universum.Model.Services.Indexing;

namespace Universum.Integration.Tests.Site {

    [TestClass]
    public class ArticlesFeedbackSearchAndRssTests : With_site_context {

        /// <summary>
        /// Values of the search form's place field, one for each kind of content that
        /// store_a_question_a_blog_article_and_a_teacher_article writes.
        /// </summary>
        private static readonly string[] places = { "Questions", "Blogs", "Teacher article" };

        [TestMethod]
        public void a_user_writes_edits_lists_and_removes_an_article() {
            var name = new_username();
            write(name, "First notes", DateTime.Now, DateTime.Now);
            // A QuestionIT reply is an Article of the user stored with no slug.
            var asker = new_username();
            controller_for<QuestionItController>(asker).Create(new Question { Title = "Question of " + asker, Text = "text" });
            var question = ObjectFactory.GetInstance<IRepository>().Query<Question>().Single(it => it.Username == asker);
            controller_for<QuestionItController>(name).SaveReply(new QuestionReply { QuestionId = question.ID, Text = "reply" });

            var edit = new FormCollection { { "Title", "Second notes" }, { "Text", "edited" } };
            var articles = controller_for<ArticleController>(name);
            // The form is given both as the value provider and as the argument of Edit, so the
            // action sees the new title and text whichever one it binds from.
            articles.ValueProvider = edit.ToValueProvider();
            // The slug comes from the title with its space turned into a hyphen, so "First notes"
            // is edited as "First-notes" and afterwards shown as "Second-notes".
            articles.Edit("First-notes", edit).should_be_of_type<RedirectToRouteResult>();
            ((Article)((ViewResult)controller_for<ArticleController>(name).Details("Second-notes")).Model).Text.should_be_equal_to("edited");
            // An untitled entry such as the reply is listed too, so the join reads "Second notes"
            // with a stray comma, which Trim drops; once the article is removed, that entry alone
            // joins to an empty string.
            titles_of(name).Trim(',').should_be_equal_to("Second notes");

            controller_for<ArticleController>(name).Remove("Second-notes");
            titles_of(name).should_be_equal_to("");
        }

        [TestMethod]
        public void a_question_or_an_article_with_an_empty_title_is_shown_again_and_not_stored() {
            var name = new_username();
            var questions = controller_for<QuestionItController>(name);
            questions.Create(new Question { Title = "", Text = "text" }).should_be_of_type<ViewResult>();
            // The error message is compared word for word, so changing the validation wording
            // breaks this test.
            questions.ModelState["Title"].Errors.Single().ErrorMessage.should_be_equal_to("Title property cannot be null or empty");
            // The form carries valid dates, so the empty title alone makes Create show the form
            // again.
            var form = new FormCollection { { "Title", "" }, { "Text", "text" }, { "Publish", DateTime.Now.ToString() }, { "Created", DateTime.Now.ToString() } };
            var articles = controller_for<ArticleController>(name);
            articles.ValueProvider = form.ToValueProvider();
            articles.Create(form).should_be_of_type<ViewResult>();

            ObjectFactory.GetInstance<IRepository>().Query<Question>().Any(it => it.Username == name).should_be_equal_to(false);
            titles_of(name).should_be_equal_to("");
        }

        [TestMethod]
        public void a_user_sends_feedback_and_the_secretary_lists_and_removes_it() {
            var name = new_username();
            var comment = "feedback of " + name;
            var sent = (ViewResult)controller_for<FeedbackController>(name).Register(new Feedback { Comment = comment });
            // Acceptance is read from the message in ViewData, since Register answers with a view
            // either way.
            sent.ViewData["message"].should_be_equal_to("Successfully registered comment");

            var feedback = feedbacks().Single(it => it.Comment == comment);
            // SummitedBy is not set on the posted Feedback, so it must come from the user who sent
            // it.
            feedback.SummitedBy.should_be_equal_to(name);
            controller_for<FeedbackController>("secretary").RemoveFeedback(feedback.ID);
            feedbacks().Any(it => it.Comment == comment).should_be_equal_to(false);
        }

        [TestMethod]
        public void a_word_of_a_question_of_a_blog_article_and_of_a_teacher_article_is_found_in_its_place_only() {
            var name = new_username();
            var word = new_word();
            store_a_question_a_blog_article_and_a_teacher_article(name, word);

            foreach (var place in places) {
                // The word sits in only one title per place, so each place finds exactly one item
                // and a word never written finds none; the place name is the assertion message.
                found(name, place, word).Count.should_be_equal_to(1, place);
                found(name, place, new_word()).Count.should_be_equal_to(0, place);
            }
        }

        [TestMethod]
        public void a_blog_article_that_fails_to_be_indexed_leaves_the_index_open_to_the_next() {
            var name = new_username();
            var word = new_word();
            // An article with only an ID makes Add throw ArgumentNullException. Writing and
            // finding another article right after checks that the failed add left the index
            // usable.
            Assert.ThrowsException<ArgumentNullException>(() => ObjectFactory.GetInstance<IBlogArticleIndexingService>().Add(new BlogArticle { ID = Guid.NewGuid() }));

            write_a_blog_article(name, word);
            found(name, "Blogs", word).Count.should_be_equal_to(1);
        }

        [TestMethod]
        public void the_secretary_rebuilds_each_index_and_search_still_finds_what_is_stored() {
            var name = new_username();
            var word = new_word();
            store_a_question_a_blog_article_and_a_teacher_article(name, word);

            var reindexing = controller_for<ReIndexingController>("secretary");
            // The three rebuild actions run in turn, and each answers with the Index view before
            // the searches run again.
            foreach (var rebuilt in new[] { reindexing.Questions(), reindexing.Blogs(), reindexing.PageArticles() })
                ((ViewResult)rebuilt).ViewName.should_be_equal_to("Index");

            foreach (var place in places)
                found(name, place, word).Count.should_be_equal_to(1, place);
        }

        [TestMethod]
        public void the_feed_is_rss_2_of_the_25_newest_published_articles_newest_first() {
            var name = new_username();
            // Created dates far in the future put these articles ahead of anything other tests
            // stored. The unpublished article has a publish date a year out and the latest Created
            // date of all, so it would head the feed if publish dates were ignored.
            var future = new DateTime(2900, 1, 1);
            for (var i = 0; i < 26; i++)
                write(name, "feed " + i, DateTime.Now, future.AddDays(i));
            write(name, "not yet published", DateTime.Now.AddYears(1), future.AddYears(1));

            var feed = XDocument.Parse(((ContentResult)controller_for<RssController>(name).Content()).Content);

            feed.Root.Attribute("version").Value.should_be_equal_to("2.0");
            // Of the 26 articles, "feed 0" is the oldest, so the 25 newest are "feed 1" to "feed
            // 25", expected from 25 down to 1.
            CollectionAssert.AreEqual(Enumerable.Range(1, 25).Reverse().Select(i => "feed " + i).ToList(),
                                      feed.Descendants("item").Select(item => item.Element("title").Value).ToList());
        }

        [TestMethod]
        public void only_the_secretary_lists_feedback_and_rebuilds_the_indexes() {
            var teacher = new_username();
            may<FeedbackController>("secretary", "Feedbacks").should_be_equal_to(true);
            may<FeedbackController>(teacher, "Feedbacks").should_be_equal_to(false);
            foreach (var action in new[] { "Index", "Questions", "Blogs", "PageArticles" }) {
                may<ReIndexingController>("secretary", action).should_be_equal_to(true, action);
                may<ReIndexingController>(teacher, action).should_be_equal_to(false, action);
            }
        }

        [TestMethod]
        public void an_empty_search_or_feedback_changes_nothing() {
            var name = new_username();
            var before = feedbacks().Count;
            // A Feedback with no comment is refused with a message, and the number of stored
            // feedbacks stays the same.
            var refused = (ViewResult)controller_for<FeedbackController>(name).Register(new Feedback());
            refused.ViewData["message"].should_be_equal_to("Your feedback was not registered");
            feedbacks().Count.should_be_equal_to(before);

            foreach (var place in places) {
                // With an empty search text, Index answers with a view directly, unlike found,
                // which follows a redirect; its list must be empty in every place.
                var result = controller_for<SearchController>(name).Index(new FormCollection { { "search-for", "" }, { "place", place } });
                ((IList)((ViewResult)result).Model).Count.should_be_equal_to(0, place);
            }
        }

        [TestMethod]
        public void an_article_of_a_removed_blog_is_no_longer_found() {
            var name = new_username();
            var word = new_word();
            write_a_blog_article(name, word);

            // Removing the blog must also take its articles out of the blog index.
            controller_for<BlogsController>(name).Remove();

            found(name, "Blogs", word).Count.should_be_equal_to(0);
        }

        private static string new_word() {
            // A 13-character token, "w" followed by 12 hex digits of a new GUID, so only this
            // test's content can match it.
            return "w" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        private static void write(string name, string title, DateTime publish, DateTime created) {
            // Publish and Created are set separately, so callers can write articles that are not
            // yet published or that sort as newest.
            var form = new FormCollection { { "Title", title }, { "Text", "text of " + title }, { "Publish", publish.ToString() }, { "Created", created.ToString() } };
            var articles = controller_for<ArticleController>(name);
            articles.ValueProvider = form.ToValueProvider();
            articles.Create(form).should_be_of_type<RedirectToRouteResult>();
        }

        private static string titles_of(string name) {
            // Index lists the user's articles and their titles are joined with commas, so an empty
            // list gives an empty string.
            var listed = (List<Article>)((ViewResult)controller_for<ArticleController>(name).Index()).Model;
            return string.Join(",", listed.Select(it => it.Title));
        }

        private static List<Feedback> feedbacks() {
            // Feedback is listed through a controller for the secretary, the user the
            // authorization test lets through.
            return (List<Feedback>)((ViewResult)controller_for<FeedbackController>("secretary").Feedbacks()).Model;
        }

        private static void write_a_blog_article(string name, string word) {
            // The blog is created first; the article is then posted with a Publish date of now.
            controller_for<BlogsController>(name).Create();
            var form = new FormCollection { { "Title", "Blog on " + word }, { "Text", "text" }, { "Publish", DateTime.Now.ToString() } };
            controller_for<BlogArticleController>(name).Create(form).should_be_of_type<RedirectToRouteResult>();
        }

        private static void store_a_question_a_blog_article_and_a_teacher_article(string name, string word) {
            controller_for<QuestionItController>(name).Create(new Question { Title = "Question on " + word, Text = "text" });
            write_a_blog_article(name, word);
            // The page article is written through IPageArticleService directly rather than through
            // a controller, with log_on for the same user called just before.
            log_on(name);
            var pages = ObjectFactory.GetInstance<IPageArticleService>();
            var page = pages.CreateNew();
            page.Title = "Lesson on " + word;
            page.Text = "text";
            pages.SaveOrUpdate(page);
        }

        /// <summary>What the search finds, through the redirect the search answers with.</summary>
        private static IList found(string name, string place, string word) {
            var search = controller_for<SearchController>(name);
            var redirect = (RedirectToRouteResult)search.Index(new FormCollection { { "search-for", word }, { "place", place } });
            // Index answers with a redirect whose action route value names the results action.
            // That action is found by reflection and invoked on the same controller with no
            // arguments, so the list it shows depends on what the Index call just made left
            // behind.
            var shown = (ViewResult)typeof(SearchController).GetMethod(redirect.RouteValues["action"].ToString()).Invoke(search, null);
            return (IList)shown.Model;
        }

        /// <summary>Whether MVC's authorization filters of the action let the user through.</summary>
        private static bool may<T>(string username, string action) where T : Controller {
            var context = controller_for<T>(username).ControllerContext;
            // The action is found by name as MVC would find it, and only its IAuthorizationFilter
            // instances are run.
            var descriptor = new ReflectedControllerDescriptor(typeof(T)).FindAction(context, action);
            var authorization = new AuthorizationContext(context, descriptor);
            foreach (var filter in FilterProviders.Providers.GetFilters(context, descriptor).Select(it => it.Instance).OfType<IAuthorizationFilter>())
                filter.OnAuthorization(authorization);
            // A filter refuses by setting Result; null after all of them have run means the user
            // is let through.
            return authorization.Result == null;
        }
    }
}
