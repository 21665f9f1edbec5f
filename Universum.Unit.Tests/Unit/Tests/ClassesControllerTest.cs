/*
 * Checks that ClassesController.EditOrCreateContent builds a tree view model from page groups and
 * their articles. The fixture builds four groups: two roots, each with one child. It also builds
 * 16 articles, four per group, all tied to one class id. EstablishContext first runs the inherited
 * logged-in context, which supplies the Principal, and then builds the groups and the articles in
 * that order. The articles look up groups by index and take their username from the Principal. The
 * test calls EstablishContext itself, then passes mocked services into the controller and inspects
 * the tree in the returned view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Universum.Model.Services;

using Universum.Model.Services.Classes;
using Moq;
using Universum.Model.Domain.Classes;
using Universum.Unit.Tests.Controllers;
using Universum.Controllers;
using Universum.Views.Classes;

namespace Universum.Unit.Tests
{
    /// <summary>
    ///This is a test class for ClassesControllerTest and is intended
    ///to contain all ClassesControllerTest Unit Tests
    ///</summary>
    [TestClass()]
    public partial class ClassesControllerTest : with_user_logged
    {

        private TestContext testContextInstance;
        private IList<PageGroup> pageGroups;
        /// <summary>
        /// MSTest creates a new instance for each test, so each test gets its own class id.
        /// </summary>
        private Guid classId = Guid.NewGuid();
        private IList<PageArticle> pageArticles;

        private Mock<IClassesService> _MockClassesService;
        private Mock<IPageArticleService> _MockPageArticleService;
        private Mock<IPageGroupService> _MockPageGroupService;
        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }

        /// <summary>
        /// Resulting list order: 0 is Uncategorized, 1 is Incipit, 2 is Sub1 under Incipit, and 3
        /// is "Sub 1 uncategorized" under Uncategorized. A ParentGroupId of Guid.Empty marks a root
        /// group.
        /// </summary>
        private void InitializePageGroups()
        {
            this.pageGroups = new List<PageGroup>();
            // These locals are assigned inside the Add calls so that the child groups below can
            // refer to their parents' IDs.
            PageGroup uncategorized, incipit;
            this.pageGroups.Add(uncategorized = new PageGroup()
            {
                ID = Guid.NewGuid(),
                ParentGroupId = Guid.Empty,
                Name = "Uncategorized",
                ClassId = classId
            });
            this.pageGroups.Add(incipit = new PageGroup()
            {
                ID = Guid.NewGuid(),
                ParentGroupId = Guid.Empty,
                Name = "Incipit",
                ClassId = classId
            });

            this.pageGroups.Add(new PageGroup()
            {
                ID = Guid.NewGuid(),
                ParentGroupId = incipit.ID,
                Name = "Sub1",
                ClassId = classId
            });

            this.pageGroups.Add(new PageGroup()
            {
                ID = Guid.NewGuid(),
                ParentGroupId = uncategorized.ID,
                Name = "Sub 1 uncategorized",
                ClassId = classId
            });
        }

        private void InitializePageArticles()
        {
            this.pageArticles = new List<PageArticle>();
            int pageGroupIndex = -1;
            // pageGroupIndex starts at -1 and is incremented whenever itemIndex is a multiple of
            // 4. Items 0-3 therefore go to group 0, items 4-7 to group 1, items 8-11 to group 2
            // and items 12-15 to group 3. Fewer than four groups would make the lookup go out of
            // range.
            for (int itemIndex = 0; itemIndex < 16; itemIndex++)
            {
                if (itemIndex % 4 == 0)
                    pageGroupIndex++;
                this.pageArticles.Add(new PageArticle()
                {
                    Publish = DateTime.Now,
                    Created = DateTime.Now,
                    ID = Guid.NewGuid(),
                    PageGroupId = pageGroups[pageGroupIndex].ID,
                    Text = "sss",
                    Title = "ssss",
                    Username = Principal.Identity.Name
                });
            }
        }

        protected override void EstablishContext()
        {
            // The base context must run first, because the articles read Principal.Identity.Name.
            base.EstablishContext();

            InitializePageGroups();
            InitializePageArticles();
        }

        /// <summary>
        ///A test for EditOrCreateContent
        ///</summary>
        [TestMethod()]
        public void EditOrCreateContentTest()
        {
            EstablishContext();
            var classesService = GetMockedClassesService();
            var pageGroupService = GetMockedPageGroupService();
            var pageArticleService = GetMockedPageArticleService();
            // Only the principal and the three service mocks are supplied; the remaining
            // constructor arguments are passed as null.
            ClassesController target = new ClassesController(
                Principal,null,
                pageArticleService,
                pageGroupService,
                classesService,
                null,
                null);

            var actual = target.EditOrCreateContent(classId);

            actual.should_be_of_type<ViewResult>();

            var viewResult = (actual as ViewResult);

            viewResult.ViewData.Model.should_be_of_type<ClassesEditOrCreateContentViewModel>();
            var model = (viewResult.ViewData.Model as ClassesEditOrCreateContentViewModel);
            // Only the two groups whose ParentGroupId is Guid.Empty are expected at the top of the
            // tree.
            model.Root.Nodes.Count.should_be_equal_to(2);

            // Node 0 is expected to be Uncategorized, which is pageGroups[0], so its article count
            // is 4. This relies on the roots keeping the list order.
            model.Root.Nodes[0].ArticleList.Count.should_be_equal_to(pageArticles.Where(it => it.PageGroupId == pageGroups[0].ID).Count());

            model.Root.Nodes[0].Nodes.Count.should_be_equal_to(1);
            // Uncategorized's only child is pageGroups[3], "Sub 1 uncategorized".
            model.Root.Nodes[0].Nodes[0].PageGroup.Name.should_be_equal_to(pageGroups[3].Name);


        }

        private IClassesService GetMockedClassesService()
        {
            // A loose mock with no setups returns default values for any call. The mock is kept in
            // a field so a test can inspect it later.
            this._MockClassesService = new Mock<IClassesService>();

            return _MockClassesService.Object;
        }
    }
}
