/*
 * Exercises class pages through ClassesController and MyClassesController, then reads state
 * straight back through the services the container gives. Helpers build each level in turn: a
 * class, page groups under it or under another group, page articles and lab works in a group, and
 * a submission to a lab. Each helper creates through the controller and then finds the new item by
 * name or title. The tests check the group tree and its reordering, cascading removal, that
 * another user's edits and removals change nothing, and that bad or unknown input leads back to a
 * form or to the class list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using StructureMap;
using Universum.Controllers;
using Universum.Model.Domain.Classes;
using Universum.Model.Domain.MyClasses;
using Universum.Model.Services.Classes;
using Universum.Model.Services.Indexing;
using Universum.Model.Services.MyClasses;
using Universum.Views.Classes;

namespace Universum.Integration.Tests.Site {

    [TestClass]
    public class ClassesTests : With_site_context {

        private static T service<T>() => ObjectFactory.GetInstance<T>();

        /// <summary>
        /// Casts the result to ViewResult and its model to T, so a redirect or a model of another
        /// type throws and fails the test.
        /// </summary>
        private static T model<T>(ActionResult result) => (T)((ViewResult)result).ViewData.Model;

        private static PageArticle stored_article(Guid id) => service<IPageArticleService>().GetArticleById(id);

        private static LabWorkArticle stored_lab(Guid id) => service<ILabWorkArticleService>().GetLabWorkArticleById(id);

        private static ClassesController classes(string username) => controller_for<ClassesController>(username);

        /// <summary>
        /// Arguments alternate between key and value, and each value is turned to text with
        /// ToString; form("Name", "A", "ClassId", c.ID) gives two entries, the second holding the
        /// ID's text.
        /// </summary>
        private static FormCollection form(params object[] pairs) {
            var values = new FormCollection();
            for (int i = 0; i < pairs.Length; i += 2) values.Add((string)pairs[i], pairs[i + 1].ToString());
            return values;
        }

        private static Class create_class(string teacher, string name) {
            classes(teacher).CreateClass(new Class { Name = name, IsActive = true });
            // Single finds the class by name among the teacher's classes; each test uses a new
            // teacher, so the name is unique there.
            return service<IClassesService>().GetClassesForUser(teacher).Single(it => it.Name == name);
        }

        private static IList<PageGroup> groups(Class @class) => service<IPageGroupService>().GetPageGroupsByClassId(@class.ID);

        private static PageGroup create_group(string teacher, Class @class, string name, Guid parent) {
            classes(teacher).CreatePageGroup(form("ClassId", @class.ID, "Name", name, "ParentGroupId", parent));
            // Groups are found by name within the class, so group names in one class must differ.
            return groups(@class).Single(it => it.Name == name);
        }

        private static PageArticle create_article(string teacher, PageGroup group, string title) {
            classes(teacher).CreatePageArticle(form("PageGroupId", group.ID, "Title", title, "Text", title, "Publish", "2024-03-01"));
            return service<IPageArticleService>().GetArticlesByPageGroupId(group.ID).Single(it => it.Title == title);
        }

        private static LabWorkArticle create_lab(string teacher, PageGroup group, string title) {
            classes(teacher).CreatePageWork(form("PageGroupId", group.ID, "Title", title, "Text", "do it", "Publish", "2024-03-01", "SubmissionEnd", "2030-04-01"));
            return service<ILabWorkArticleService>().GetLabWorkByPageGroupId(group.ID).Single(it => it.Title == title);
        }

        private static void submit(LabWorkArticle lab) {
            // The posted file is a Moq mock named lab.c whose SaveAs writes a small C source to
            // the path the controller passes, so a file really exists after Submit.
            var file = new Mock<HttpPostedFileBase>();
            file.SetupGet(it => it.FileName).Returns("lab.c");
            file.Setup(it => it.SaveAs(It.IsAny<string>())).Callback((string path) => File.WriteAllText(path, "int main(){}"));
            // The submission comes from a new user, not from the teacher.
            controller_for<MyClassesController>(new_username(true)).Submit(file.Object, new LabWorkSubmission { LabWorkArticleId = lab.ID });
        }

        private static ClassesEditOrCreateContentViewModel content(string teacher, Class @class) =>
            model<ClassesEditOrCreateContentViewModel>(classes(teacher).EditOrCreateContent(@class.ID));

        /// <summary>
        /// Joins the group names of the nodes in order with commas, the form the tree assertions
        /// compare.
        /// </summary>
        private static string names(IEnumerable<PageGroupNode> nodes) => string.Join(",", nodes.Select(it => it.PageGroup.Name));

        [TestMethod]
        public void a_teacher_creates_lists_edits_shows_and_removes_a_class() {
            var teacher = new_username();
            var @class = create_class(teacher, "Algorithms");
            @class.Slug.should_not_be_null();

            var index = model<ClassesIndexViewModel>(classes(teacher).Index());
            index.Classes.Single().ID.should_be_equal_to(@class.ID);

            classes(teacher).EditClass(new Class { ID = @class.ID, Name = "Algorithms II", IsActive = false });
            var shown = model<Class>(classes(teacher).Show(@class.ID));
            shown.Name.should_be_equal_to("Algorithms II");
            shown.IsActive.should_be_equal_to(false);

            classes(teacher).RemoveClass(@class.ID);
            service<IClassesService>().GetClassesForUser(teacher).Count.should_be_equal_to(0);
        }

        [TestMethod]
        public void a_teacher_writes_shows_edits_and_removes_a_page_article_that_reaches_the_teacher_article_index() {
            var teacher = new_username();
            var @class = create_class(teacher, "Databases");
            // An empty parent ID puts the group at the top of the class tree.
            var group = create_group(teacher, @class, "Week 1", Guid.Empty);
            var article = create_article(teacher, group, "Normal forms " + teacher);

            content(teacher, @class).Root.Nodes.Single(it => it.PageGroup.ID == group.ID).ArticleList.Single().ID.should_be_equal_to(article.ID);
            model<PageArticle>(classes(teacher).Article(article.Slug)).ID.should_be_equal_to(article.ID);
            // The teacher's name is part of the title, so searching the teacher article index for
            // it finds this article.
            service<ITeacherArticleIndexingService>().Find(teacher, 0, 10).Single().ID.should_be_equal_to(article.ID);

            classes(teacher).UpdateArticle(form("ID", article.ID, "PageGroupId", group.ID, "Title", "Keys", "Text", "keys", "Publish", "2024-03-02"))
                .should_be_of_type<RedirectToRouteResult>();
            stored_article(article.ID).Title.should_be_equal_to("Keys");
            // The new title "Keys" no longer holds the teacher's name, so the same search finds
            // nothing, which shows the update reached the index.
            service<ITeacherArticleIndexingService>().Find(teacher, 0, 10).Count.should_be_equal_to(0);

            classes(teacher).RemoveArticle(article.ID);
            stored_article(article.ID).should_be_null();
        }

        [TestMethod]
        public void a_teacher_writes_shows_edits_and_removes_a_lab_work_with_its_submissions() {
            var teacher = new_username();
            var group = create_group(teacher, create_class(teacher, "Compilers"), "Labs", Guid.Empty);
            var lab = create_lab(teacher, group, "Lexer");
            submit(lab);

            var shown = model<ClassesLabWorkViewModel>(classes(teacher).Lab(lab.Slug));
            shown.LabWork.ID.should_be_equal_to(lab.ID);
            // The lab page lists the submission under the name of the posted file.
            shown.Submissions.Single().FileName.should_be_equal_to("lab.c");

            classes(teacher).UpdateLabWork(form("ID", lab.ID, "PageGroupId", group.ID, "Title", "Lexer", "Text", "do it", "Publish", "2024-03-01", "SubmissionEnd", "2030-05-01"));
            // Only SubmissionEnd changes, and the stored value must match the new date.
            stored_lab(lab.ID).SubmissionEnd.should_be_equal_to(new DateTime(2030, 5, 1));

            classes(teacher).RemoveLabWork(lab.ID);
            stored_lab(lab.ID).should_be_null();
        }

        [TestMethod]
        public void the_tree_nests_groups_in_order_and_level_up_and_down_swap_a_group_with_its_sibling() {
            var teacher = new_username();
            var @class = create_class(teacher, "Networks");
            var a = create_group(teacher, @class, "A", Guid.Empty);
            create_group(teacher, @class, "B", Guid.Empty);
            var c = create_group(teacher, @class, "C", a.ID);
            create_group(teacher, @class, "D", c.ID);

            var root = content(teacher, @class).Root;
            // The root holds an Uncategorized group first, then the top-level groups in creation
            // order; C hangs under A and D under C.
            names(root.Nodes).should_be_equal_to("Uncategorized,A,B");
            names(root.Nodes[1].Nodes).should_be_equal_to("C");
            names(root.Nodes[1].Nodes[0].Nodes).should_be_equal_to("D");

            var controller = classes(teacher);
            // Level down swaps A with its next sibling B; the second call, with A already last,
            // changes nothing.
            controller.LevelDownPageGroup(a.ID);
            names(content(teacher, @class).Root.Nodes).should_be_equal_to("Uncategorized,B,A");
            controller.LevelDownPageGroup(a.ID);
            names(content(teacher, @class).Root.Nodes).should_be_equal_to("Uncategorized,B,A");
            // Each level up swaps A with its previous sibling, first past B and then past
            // Uncategorized to the front, taking C with it.
            controller.LevelUpPageGroup(a.ID);
            controller.LevelUpPageGroup(a.ID);
            names(content(teacher, @class).Root.Nodes).should_be_equal_to("A,Uncategorized,B");
            names(content(teacher, @class).Root.Nodes[0].Nodes).should_be_equal_to("C");
        }

        [TestMethod]
        public void removing_a_group_or_a_class_removes_what_hangs_under_it_and_only_its_owner_removes() {
            var teacher = new_username();
            var other = new_username();
            var @class = create_class(teacher, "Graphics");
            var a = create_group(teacher, @class, "A", Guid.Empty);
            var b = create_group(teacher, @class, "B", Guid.Empty);
            var c = create_group(teacher, @class, "C", a.ID);
            var article = create_article(teacher, c, "Shading");
            var lab = create_lab(teacher, a, "Raytracer");
            submit(lab);
            var kept = create_article(teacher, b, "Colour");

            // A second teacher tries every removal, and all of them must leave the class, groups,
            // article and lab in place.
            var stranger = classes(other);
            stranger.RemoveArticle(article.ID);
            stranger.RemoveLabWork(lab.ID);
            stranger.RemovePageGroup(a.ID);
            stranger.RemoveClass(@class.ID);
            stored_article(article.ID).should_not_be_null();
            stored_lab(lab.ID).should_not_be_null();
            // Four groups: Uncategorized, A, B and C.
            groups(@class).Count.should_be_equal_to(4);
            service<IClassesService>().GetClassById(@class.ID).should_not_be_null();

            // Removing A takes with it C, the article in C, the lab in A and the lab's
            // submissions; B and Uncategorized stay, sorted here by name.
            classes(teacher).RemovePageGroup(a.ID);
            string.Join(",", groups(@class).Select(it => it.Name).OrderBy(it => it)).should_be_equal_to("B,Uncategorized");
            stored_article(article.ID).should_be_null();
            stored_lab(lab.ID).should_be_null();
            service<ISubmissionService>().GetSubmissionsByLabWorkId(lab.ID).Count.should_be_equal_to(0);

            // Removing the class removes its remaining groups and the article still kept in B.
            classes(teacher).RemoveClass(@class.ID);
            groups(@class).Count.should_be_equal_to(0);
            stored_article(kept.ID).should_be_null();
        }

        [TestMethod]
        public void only_the_owner_edits_or_reorders_a_class_its_groups_articles_and_lab_works() {
            var teacher = new_username();
            var @class = create_class(teacher, "Robotics");
            var a = create_group(teacher, @class, "A", Guid.Empty);
            var article = create_article(teacher, a, "Sensors");
            var lab = create_lab(teacher, a, "Motors");

            var stranger = classes(new_username());
            // Each change below is attempted by a teacher who does not own the class; the asserts
            // after them check that none took effect.
            stranger.EditClass(new Class { ID = @class.ID, Name = "Taken" });
            stranger.UpdatePageGroup(form("ID", a.ID, "Name", "Taken", "ParentGroupId", Guid.Empty));
            stranger.LevelUpPageGroup(a.ID);
            stranger.UpdateArticle(form("ID", article.ID, "PageGroupId", a.ID, "Title", "Taken", "Text", "t", "Publish", "2024-03-01"));
            stranger.UpdateLabWork(form("ID", lab.ID, "PageGroupId", a.ID, "Title", "Taken", "Text", "t", "Publish", "2024-03-01", "SubmissionEnd", "2030-04-01"));

            service<IClassesService>().GetClassById(@class.ID).Name.should_be_equal_to("Robotics");
            // The tree order is unchanged, so the stranger's level up was ignored as well.
            names(content(teacher, @class).Root.Nodes).should_be_equal_to("Uncategorized,A");
            stored_article(article.ID).Title.should_be_equal_to("Sensors");
            stored_lab(lab.ID).Title.should_be_equal_to("Motors");
        }

        [TestMethod]
        public void an_unknown_class_or_group_leads_back_to_the_class_list() {
            var teacher = new_username();
            // Each call uses a new GUID that no class or group has, and each must redirect to
            // Index.
            foreach (var result in new[] {
                classes(teacher).EditClass(new Class { ID = Guid.NewGuid(), Name = "X" }),
                classes(teacher).UpdatePageGroup(form("ID", Guid.NewGuid(), "Name", "X", "ParentGroupId", Guid.Empty)),
                classes(teacher).LevelDownPageGroup(Guid.NewGuid()) })
                ((RedirectToRouteResult)result).RouteValues["Action"].should_be_equal_to("Index");
        }

        [TestMethod]
        public void an_article_or_a_page_group_sent_with_a_value_of_the_wrong_kind_shows_its_form_again_with_the_page_groups() {
            var teacher = new_username();
            var group = create_group(teacher, create_class(teacher, "Logic"), "Week 1", Guid.Empty);

            var creating = classes(teacher);
            // "next week" cannot be read as a date, so the form comes back with ModelState invalid
            // and the pageGroups list refilled, and no article is stored.
            var created = (ViewResult)creating.CreatePageArticle(form("PageGroupId", group.ID, "Title", "Proofs", "Text", "t", "Publish", "next week"));
            creating.ModelState.IsValid.should_be_equal_to(false);
            created.ViewData["pageGroups"].should_not_be_null();
            service<IPageArticleService>().GetArticlesByPageGroupId(group.ID).Count.should_be_equal_to(0);

            var grouping = classes(teacher);
            // "first" is not a GUID, so ParentGroupId fails to bind and the group form is shown
            // again with its pageGroups list.
            var shown = (ViewResult)grouping.CreatePageGroup(form("ClassId", group.ClassId, "Name", "Week 2", "ParentGroupId", "first"));
            grouping.ModelState.IsValid.should_be_equal_to(false);
            shown.ViewData["pageGroups"].should_not_be_null();
        }
    }
}
