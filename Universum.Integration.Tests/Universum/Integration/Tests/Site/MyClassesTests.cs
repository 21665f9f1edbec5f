/*
 * Drives the class pages end to end through the real controllers from the container. A single
 * teacher creates classes, page groups, articles and lab works through ClassesController, posting
 * the same form values a browser would. Students then act through MyClassesController to sign up,
 * read the class tree and articles, and submit lab files. Each test makes its own class and user
 * names so that tests sharing one store don't clash. Uploaded files come from a mocked posted file
 * that writes the given bytes when saved, and downloads are read back and compared byte for byte.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using StructureMap;
using Universum.Controllers;
using Universum.Infrastructure.Configuration;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries.MyClasses;
using Universum.Model.Domain.Classes;
using Universum.Model.Domain.MyClasses;
using Universum.Model.Services.Classes;
using Universum.Model.Services.MyClasses;
using Universum.Views.Classes;
using Universum.Views.MyClasses;

namespace Universum.Integration.Tests.Site {

    [TestClass]
    public class MyClassesTests : With_site_context {

        /// <summary>
        /// Shared by every test in this class, so all classes made here belong to the same teacher;
        /// helpers therefore find a class by its unique name rather than by counting the teacher's
        /// classes.
        /// </summary>
        private static readonly string teacher = new_username();

        /// <summary>A class of the teacher, made through ClassesController, and its uncategorized group.</summary>
        private static Class new_class(out PageGroup uncategorized) {
            // The "N" format gives 32 hex digits with no hyphens, so the name is unique to this
            // call and the Single lookup below finds exactly the class just made.
            var name = "Class " + Guid.NewGuid().ToString("N");
            // The create action's result is not checked here; if nothing was stored, the Single on
            // the next line throws instead.
            controller_for<ClassesController>(teacher).CreateClass(new Class { Name = name, Description = "d", IsActive = true });
            var made = ObjectFactory.GetInstance<IClassesService>().GetClassesForUser(teacher).Single(it => it.Name == name);
            // Every class has an uncategorized group, and most tests put their articles and lab
            // works straight into it.
            uncategorized = ObjectFactory.GetInstance<IPageGroupService>().GetUncategorizedPageGroupByClassId(made.ID);
            return made;
        }

        /// <summary>
        /// Publish is a date string, and articles published in the past show to students.
        /// SubmissionEnd is set far ahead so lab works stay open for submission. The lab flag picks
        /// CreatePageWork over CreatePageArticle, and both must redirect on success.
        /// </summary>
        private static PageArticle new_article(PageGroup group, string title, string publish, bool lab = false) {
            var values = new FormCollection(new NameValueCollection {
                { "PageGroupId", group.ID.ToString() }, { "Title", title }, { "Text", "text of " + title },
                { "Publish", publish }, { "SubmissionEnd", "2099-01-01" } });
            var classes = controller_for<ClassesController>(teacher);
            (lab ? classes.CreatePageWork(values) : classes.CreatePageArticle(values)).should_be_of_type<RedirectToRouteResult>();
            // Titles must be unique within the group, because the article is found again by its
            // title and Single throws on zero or two matches.
            return ObjectFactory.GetInstance<IPageArticleService>().GetArticlesByPageGroupId(group.ID).Single(it => it.Title == title);
        }

        /// <summary>
        /// A posted file carrying a full Windows path in FileName; the assertions later expect only
        /// the last part, such as "shell.zip", to be kept as the stored name.
        /// </summary>
        private static HttpPostedFileBase file(string name, byte[] bytes) {
            var posted = new Mock<HttpPostedFileBase>();
            posted.SetupGet(it => it.FileName).Returns(@"C:\work\" + name);
            posted.SetupGet(it => it.ContentType).Returns("application/octet-stream");
            posted.SetupGet(it => it.ContentLength).Returns(bytes.Length);
            // SaveAs really writes the bytes to whatever path the site chooses, so the file exists
            // on disk for later downloads and folder checks.
            posted.Setup(it => it.SaveAs(It.IsAny<string>())).Callback((string path) => File.WriteAllBytes(path, bytes));
            return posted.Object;
        }

        /// <summary>
        /// Runs the Download action as the given user and reads the whole stream into memory.
        /// </summary>
        private static byte[] downloaded(string username, Guid submissionId) {
            var result = (FileStreamResult)controller_for<MyClassesController>(username).Download(submissionId);
            using (var content = new MemoryStream()) {
                result.FileStream.CopyTo(content);
                // The result is never executed here, so nothing else closes its stream; it is
                // disposed by hand after copying.
                result.FileStream.Dispose();
                return content.ToArray();
            }
        }

        /// <summary>
        /// The Lab page's model; its Submission is posted back as the submit form, and after a
        /// submit it holds the student's stored submission.
        /// </summary>
        private static MyClassesLabViewModel lab_page(string student, PageArticle lab) {
            return (MyClassesLabViewModel)((ViewResult)controller_for<MyClassesController>(student).Lab(lab.Slug)).ViewData.Model;
        }

        [TestMethod]
        public void a_student_signs_up_for_a_class_and_reads_its_tree_and_an_article() {
            PageGroup uncategorized;
            var @class = new_class(out uncategorized);
            var article = new_article(uncategorized, "Processes", "2020-01-01");
            var student = new_username(true);

            // Before sign-up the class is listed among the classes the student has not signed for.
            var index = (MyClassesIndexViewModel)((ViewResult)controller_for<MyClassesController>(student).Index()).ViewData.Model;
            index.UnSignedClasses.Any(it => it.ID == @class.ID).should_be_equal_to(true);
            controller_for<MyClassesController>(student).SignUp(@class.ID).should_be_of_type<RedirectToRouteResult>();
            index = (MyClassesIndexViewModel)((ViewResult)controller_for<MyClassesController>(student).Index()).ViewData.Model;
            // The student is new, so after one sign-up Single holds only this class.
            index.SignedClasses.Single().ID.should_be_equal_to(@class.ID);
            index.UnSignedClasses.Any(it => it.ID == @class.ID).should_be_equal_to(false);

            var tree = (MyClassesClassViewModel)((ViewResult)controller_for<MyClassesController>(student).Class(@class.Slug)).ViewData.Model;
            // The root's only node is the uncategorized group, which holds the one article
            // published in the past.
            tree.Root.Nodes.Single().ArticleList.Single().ID.should_be_equal_to(article.ID);
            var read = (MyClassesArticleViewModel)((ViewResult)controller_for<MyClassesController>(student).Article(article.Slug)).ViewData.Model;
            read.Article.Text.should_be_equal_to("text of Processes");
        }

        [TestMethod]
        public void a_second_sign_up_for_the_same_class_is_not_stored() {
            PageGroup uncategorized;
            var @class = new_class(out uncategorized);
            var student = new_username(true);

            // Signing up twice in a row for the same class.
            controller_for<MyClassesController>(student).SignUp(@class.ID);
            controller_for<MyClassesController>(student).SignUp(@class.ID);

            // Called right after controller_for, while the same student is still the logged-on
            // user of the current request.
            ObjectFactory.GetInstance<ISignupService>().SignedForClasses().Count.should_be_equal_to(1);
            // Queries the repository directly by class and user, so a second stored sign-up would
            // show up here even if the service hid it.
            ObjectFactory.GetInstance<IRepository>().Query(new SignupByClassIdAndUsername(@class.ID, student)).Count().should_be_equal_to(1);
        }

        [TestMethod]
        public void an_article_or_a_lab_work_of_a_class_not_signed_for_redirects_to_the_index() {
            PageGroup signedGroup, otherGroup;
            var signed = new_class(out signedGroup);
            // A second class of the same teacher that the student never signs up for; its article
            // and lab work must stay out of reach.
            new_class(out otherGroup);
            var elsewhere = new_article(otherGroup, "Lexers", "2020-01-01");
            var lab = new_article(otherGroup, "Parsers", "2020-01-01", true);
            var student = new_username(true);
            controller_for<MyClassesController>(student).SignUp(signed.ID);

            // The cast throws unless the action redirects, and the route values name Index as the
            // target.
            var result = (RedirectToRouteResult)controller_for<MyClassesController>(student).Article(elsewhere.Slug);
            result.RouteValues["Action"].should_be_equal_to("Index");
            result = (RedirectToRouteResult)controller_for<MyClassesController>(student).Lab(lab.Slug);
            result.RouteValues["Action"].should_be_equal_to("Index");
        }

        [TestMethod]
        public void the_tree_holds_only_published_articles_and_lab_works_down_to_nested_groups() {
            PageGroup uncategorized;
            var @class = new_class(out uncategorized);
            // A new group of the class, nested under the uncategorized group through
            // ParentGroupId, so the tree has two levels.
            var week = ObjectFactory.GetInstance<IPageGroupService>().CreateNewPageGroup(@class.ID);
            week.Name = "Week 1";
            week.ParentGroupId = uncategorized.ID;
            ObjectFactory.GetInstance<IPageGroupService>().SaveOrUpdate(week);
            // The "s" format gives a sortable local date and time. One day ahead means not yet
            // published, so this article must stay out of the tree.
            new_article(uncategorized, "Later", DateTime.Now.AddDays(1).ToString("s"));
            var lab = new_article(week, "Lab 1", "2020-01-01", true);
            // Seven days ahead, so it is hidden in the nested group too, leaving only the lab work
            // there.
            new_article(week, "Next week", DateTime.Now.AddDays(7).ToString("s"));
            var student = new_username(true);
            controller_for<MyClassesController>(student).SignUp(@class.ID);

            var tree = (MyClassesClassViewModel)((ViewResult)controller_for<MyClassesController>(student).Class(@class.Slug)).ViewData.Model;

            var top = tree.Root.Nodes.Single();
            // The top group holds only the future article, so after filtering it is empty.
            top.ArticleList.Count.should_be_equal_to(0);
            var nested = top.Nodes.Single();
            nested.PageGroup.ID.should_be_equal_to(week.ID);
            // Lab works appear in the tree as LabWorkArticle.
            nested.ArticleList.Single().should_be_of_type<LabWorkArticle>();
            nested.ArticleList.Single().ID.should_be_equal_to(lab.ID);
        }

        [TestMethod]
        public void a_student_submits_a_lab_work_and_the_teacher_sees_and_downloads_it() {
            PageGroup uncategorized;
            var @class = new_class(out uncategorized);
            var lab = new_article(uncategorized, "Shell", "2020-01-01", true);
            var student = new_username(true);
            controller_for<MyClassesController>(student).SignUp(@class.ID);
            // Arbitrary file content; only its exact return through the download matters.
            var bytes = new byte[] { 80, 75, 3, 4, 0, 255 };

            // The lab page's Submission is used as the form, as the page would post it.
            var form = lab_page(student, lab).Submission;
            controller_for<MyClassesController>(student).Submit(file("shell.zip", bytes), form).should_be_of_type<RedirectToRouteResult>();

            // The page is loaded again, so its Submission now holds what the Submit call stored.
            var submission = lab_page(student, lab).Submission;
            submission.FileName.should_be_equal_to("shell.zip");
            // The teacher sees the submission on the ClassesController lab page, and downloads it
            // through MyClassesController.
            var seen = (ClassesLabWorkViewModel)((ViewResult)controller_for<ClassesController>(teacher).Lab(lab.Slug)).ViewData.Model;
            seen.Submissions.Single().Username.should_be_equal_to(student);
            CollectionAssert.AreEqual(bytes, downloaded(teacher, submission.ID));
        }

        [TestMethod]
        public void a_second_submission_replaces_the_first_of_the_same_student_only() {
            PageGroup uncategorized;
            var @class = new_class(out uncategorized);
            var lab = new_article(uncategorized, "Shell", "2020-01-01", true);
            var student = new_username(true);
            var other = new_username(true);
            controller_for<MyClassesController>(student).SignUp(@class.ID);
            // A first submission posted with a new form holding only the lab's ID.
            controller_for<MyClassesController>(student).Submit(file("first.txt", new byte[] { 1 }), new LabWorkSubmission { LabWorkArticleId = lab.ID });
            // A second student submits to the same lab, and this submission must survive the first
            // student's replacement.
            controller_for<MyClassesController>(other).Submit(file("mine.txt", new byte[] { 3 }), new LabWorkSubmission { LabWorkArticleId = lab.ID });
            var second = new byte[] { 2, 2 };

            // Posting the lab page's Submission, which now holds the first stored submission,
            // makes this submit replace it instead of adding a second one.
            controller_for<MyClassesController>(student).Submit(file("second.txt", second), lab_page(student, lab).Submission);

            var submissions = ObjectFactory.GetInstance<ISubmissionService>().GetSubmissionsByLabWorkId(lab.ID);
            // Two remain: one for each student.
            submissions.Count.should_be_equal_to(2);
            var kept = submissions.Single(it => it.Username == student);
            kept.FileName.should_be_equal_to("second.txt");
            CollectionAssert.AreEqual(second, downloaded(student, kept.ID));
            // Files are stored under lab-submissions, then the lab's ID, then the user name; only
            // the newest file is left in that folder, so the first file was removed from disk.
            var folder = Path.Combine(ConstantIdentifiers.RESOURCES_PATH, "lab-submissions", lab.ID.ToString(), student);
            Directory.GetFiles(folder).Select(Path.GetFileName).Single().should_be_equal_to("second.txt");
            submissions.Single(it => it.Username == other).FileName.should_be_equal_to("mine.txt");
        }
    }
}
