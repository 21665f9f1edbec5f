/*
 * Exercises blogs and blog articles through BlogsController and BlogArticleController for
 * generated teachers and readers. Private helpers chain the steps: blog_of creates and names a
 * blog, write posts an article form and returns the slug, show reads an article page's model, and
 * page reads one page of a blog as a given user sees it. The tests cover the blog lifecycle,
 * article editing, paging with unpublished articles hidden from other readers, and comments.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Universum.Controllers;
using Universum.Model.Domain.Blogs;
using Universum.Views.BlogArticle;
using Universum.Views.Blogs;

namespace Universum.Integration.Tests.Site {

    [TestClass]
    public class BlogsTests : With_site_context {

        /// <summary>
        /// Returns the given name, because the tests reach a blog through its owner.
        /// </summary>
        private static string blog_of(string teacher) {
            controller_for<BlogsController>(teacher).Create();
            controller_for<BlogsController>(teacher).Save(new Blog { Name = "Notes of " + teacher, Description = "About graphs" });
            return teacher;
        }

        /// <summary>Writes an article through the form and gives back its slug.</summary>
        private static string write(string teacher, string title, DateTime publish) {
            var form = new FormCollection { { "Title", title }, { "Text", "Text of " + title }, { "Publish", publish.ToString() } };
            var result = (RedirectToRouteResult)controller_for<BlogArticleController>(teacher).Create(form);
            return (string)result.RouteValues["id"];
        }

        private static BlogArticleShowViewModel show(string reader, string slug) {
            return (BlogArticleShowViewModel)((ViewResult)controller_for<BlogArticleController>(reader).Show(slug)).ViewData.Model;
        }

        private static BlogShowViewModel page(string reader, string owner, int page) {
            var blogs = controller_for<BlogsController>(reader);
            // Show takes the owner from route data rather than from its arguments, so the helper
            // sets username before the call.
            blogs.RouteData.Values["username"] = owner;
            return (BlogShowViewModel)((ViewResult)blogs.Show(page)).ViewData.Model;
        }

        [TestMethod]
        public void a_teacher_creates_names_and_removes_his_blog_listed_among_the_users_with_blogs() {
            var teacher = blog_of(new_username());

            var details = (ViewResult)controller_for<BlogsController>(teacher).Details();
            ((Blog)details.ViewData.Model).Name.should_be_equal_to("Notes of " + teacher);
            ((RedirectToRouteResult)controller_for<BlogsController>(teacher).Index()).RouteValues["Action"].should_be_equal_to("Show");
            var all = (BlogShowAllViewModel)((ViewResult)controller_for<BlogsController>(teacher).ShowAll()).ViewData.Model;
            all.UsersWithBlogs.Contains(teacher).should_be_equal_to(true);

            controller_for<BlogsController>(teacher).Remove();
            // With no blog, Index answers with its own view instead of redirecting to Show, and
            // Show of page 1 redirects back to Index.
            controller_for<BlogsController>(teacher).Index().should_be_of_type<ViewResult>();
            ((RedirectToRouteResult)controller_for<BlogsController>(teacher).Show(1)).RouteValues["Action"].should_be_equal_to("Index");
            all = (BlogShowAllViewModel)((ViewResult)controller_for<BlogsController>(teacher).ShowAll()).ViewData.Model;
            all.UsersWithBlogs.Contains(teacher).should_be_equal_to(false);
        }

        [TestMethod]
        public void a_teacher_writes_edits_and_removes_an_article_of_his_blog() {
            var teacher = blog_of(new_username());
            var slug = write(teacher, "First steps", DateTime.Now.AddMinutes(-1));
            // Edit, Details and Remove take the article ID while Show takes the slug, so the ID is
            // read from the shown article.
            var id = show(teacher, slug).Article.ID;

            var form = new FormCollection { { "Title", "Second steps" }, { "Text", "Changed" }, { "Publish", DateTime.Now.AddMinutes(-1).ToString() } };
            var edited = (RedirectToRouteResult)controller_for<BlogArticleController>(teacher).Edit(id, form);
            var article = (BlogArticle)((ViewResult)controller_for<BlogArticleController>(teacher).Details(id)).ViewData.Model;
            article.Title.should_be_equal_to("Second steps");
            // The title changed, so the article is shown again through the id in the edit's
            // redirect rather than through the old slug.
            show(teacher, (string)edited.RouteValues["id"]).Article.Text.should_be_equal_to("Changed");

            controller_for<BlogArticleController>(teacher).Remove(id);
            page(teacher, teacher, 1).ArticlesCount.should_be_equal_to(0);
        }

        [TestMethod]
        public void other_readers_see_only_the_published_articles_ten_a_page_newest_first() {
            var teacher = blog_of(new_username());
            // Article i is published i−12 hours from now, so Article 1 is the oldest, at 11 hours
            // ago, and Article 11 the newest, at one hour ago.
            for (var i = 1; i <= 11; i++) write(teacher, "Article " + i, DateTime.Now.AddHours(i - 12));
            write(teacher, "Not yet", DateTime.Now.AddDays(3));
            var student = new_username(true);

            // The owner sees all 12 articles, with the unpublished one first as the newest: 10 on
            // page 1 and 2 on page 2.
            page(teacher, teacher, 1).ArticlesForBlog.Count.should_be_equal_to(10);
            page(teacher, teacher, 1).ArticlesForBlog[0].Title.should_be_equal_to("Not yet");
            page(teacher, teacher, 2).ArticlesForBlog.Count.should_be_equal_to(2);
            // Another user sees only the 11 published articles: Article 11 down to Article 2 on
            // page 1, and Article 1 alone on page 2.
            var first = page(student, teacher, 1).ArticlesForBlog;
            first.Count.should_be_equal_to(10);
            first[0].Title.should_be_equal_to("Article 11");
            page(student, teacher, 2).ArticlesForBlog.Select(a => a.Title).Single().should_be_equal_to("Article 1");
        }

        [TestMethod]
        public void a_comment_is_shown_under_its_article_and_an_empty_one_is_not_saved() {
            var teacher = blog_of(new_username());
            var slug = write(teacher, "Commented", DateTime.Now.AddMinutes(-1));
            var student = new_username(true);
            var shown = show(student, slug);
            var extras = new FormCollection();
            // Every ViewData entry of the shown article is copied as text into the extra form
            // values that SaveComment receives.
            foreach (var extra in shown.ViewData) extras[extra.Key] = extra.Value.ToString();

            controller_for<BlogArticleController>(student).SaveComment(new BlogCommentArticle { BlogArticleId = shown.Article.ID, Text = "Thanks" }, extras);
            // A comment with empty text is sent too; Single below proves that only the first one
            // was saved.
            controller_for<BlogArticleController>(student).SaveComment(new BlogCommentArticle { BlogArticleId = shown.Article.ID, Text = "" }, extras);

            var comment = show(teacher, slug).Comments.Single();
            comment.Text.should_be_equal_to("Thanks");
            // The comment is credited to the user who sent it, not to the blog owner.
            comment.Username.should_be_equal_to(student);
        }
    }
}
