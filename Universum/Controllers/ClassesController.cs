/*
 * An ASP.NET MVC controller for the teacher role that manages classes and the content inside them:
 * class records, a tree of page groups, page articles and lab-work articles. GET actions load
 * entities through the injected services and put them in ViewData, together with the select-list
 * data their forms need. POST actions bind a whitelist of form fields onto a new or loaded entity
 * and save only when ModelState is valid; otherwise they redisplay the form with its dropdown
 * rebuilt. POST update, move and remove actions compare the stored Owner or Username with the
 * signed-in user's name and redirect to Index when the entity is missing or belongs to someone
 * else. Most content changes end at EditOrCreateContent for the owning class, which rebuilds the
 * group tree from the flat group list by ParentGroupId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Web.Mvc;
using Universum.Infrastructure.Configuration;
using Universum.Model;
using Universum.Infrastructure.Utils;

using Universum.Model.Services;
using Universum.Model.Services.Classes;
using Universum.Model.Services.MyClasses;

using Universum.Views.Classes;
using Universum.Model.Domain.Classes;

namespace Universum.Controllers
{
    /// <summary>
    /// The attribute applies to every action, so MVC rejects any request from a user outside the
    /// teacher role before the action runs.
    /// </summary>
    [Authorize(Roles = ConstantIdentifiers.ROLE_OF_TEACHER)]
    public class ClassesController : UniversumController
    {
        /// <summary>
        /// The service fields are assigned once in the constructor and never replaced.
        /// </summary>
        private IPageGroupService _PageGroupService;
        private IPageArticleService _PageArticleService;
        private IClassesService _ClassesService;
        private ILabWorkArticleService _LabWorkArticleService;
        /// <summary>
        /// Used only by CreatePageWork to build a lab work's slug.
        /// </summary>
        private IFriendlyUrlService _SlugService;
        private ISubmissionService _SubmissionService;

        /// <summary>
        /// Dependencies are injected; the principal is handed to the base controller.
        /// </summary>
        public ClassesController(IPrincipal principal, IFriendlyUrlService slugService,
                               IPageArticleService pageArticleService,
                               IPageGroupService pageGroupService,
                               IClassesService classesService,
                               ILabWorkArticleService labworkArticleService,
                               ISubmissionService submissionService) : base(principal)
        {
            _PageGroupService = pageGroupService;
            _PageArticleService = pageArticleService;
            _ClassesService = classesService;
            _SlugService = slugService;
            _LabWorkArticleService = labworkArticleService;
            _SubmissionService = submissionService;
        }

        /// <summary>
        /// Lists the classes the service returns for the current user's name.
        /// </summary>
        public ActionResult Index()
        {
            ClassesIndexViewModel model = new ClassesIndexViewModel();
            model.Classes = _ClassesService.GetClassesForUser(User.Identity.Name);

            ViewData.Model = model;
            return View();
        }

        #region Class

        public ActionResult CreateClass()
        {
            return View();
        }

        /// <summary>
        /// ValidateInput(false) lets fields containing HTML markup reach the action instead of
        /// being rejected by request validation. The Bind whitelist means only Name, Description
        /// and IsActive are bound from the form.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post), ValidateInput(false)]
        public ActionResult CreateClass([Bind(Include = "Name,Description,IsActive")]Class @class)
        {
            if (ModelState.IsValid)
            {
                // The saved object comes from the service rather than from the bound parameter,
                // and only three fields are copied onto it, so any values the service initializes
                // on a new class are kept.
                var output = _ClassesService.CreateNewClass();

                output.Name = @class.Name;
                output.Description = @class.Description;
                output.IsActive = @class.IsActive;

                _ClassesService.SaveOrUpdateClass(output);

                return RedirectToAction<ClassesController>(c => c.Index());
            }

            return View();
        }

        /// <summary>
        /// Unknown ids are sent to the error controller's FileNotFound action. This GET path does
        /// no owner check.
        /// </summary>
        public ActionResult EditClass(Guid id)
        {
            var @class = _ClassesService.GetClassById(id);
            
            if (@class == null)
            {
                return RedirectToAction<ErrorController>(it => it.FileNotFound());
            }

            ViewData.Model = @class;
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post), ValidateInput(false)]
        public ActionResult EditClass(Class @class)
        {
            if (ModelState.IsValid)
            {
                var output = _ClassesService.GetClassById(@class.ID);

                // The stored Owner must equal the current user's name; otherwise nothing is saved
                // and the user lands on Index.
                if (output == null || output.Owner != User.Identity.Name) return RedirectToAction<ClassesController>(c => c.Index());

                output.Name = @class.Name;
                output.Description = @class.Description;
                output.IsActive = @class.IsActive;

                _ClassesService.SaveOrUpdateClass(output);

                return RedirectToAction<ClassesController>(c => c.Show(@class.ID));
            }

            return View();
        }

        /// <summary>
        /// The model is whatever the service returns and may be null for an unknown id.
        /// </summary>
        public ActionResult Show(Guid id)
        {
            ViewData.Model = _ClassesService.GetClassById(id);
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult RemoveClass(Guid id)
        {
            var @class = _ClassesService.GetClassById(id);

            if (@class != null && User.Identity.Name == @class.Owner)
            {
                _ClassesService.Remove(@class);
            }

            return RedirectToAction<ClassesController>(c => c.Index());
        }

        #endregion

        #region Page

        public ActionResult EditOrCreateContent(Guid id)
        {
            var rootNode = _PageGroupService.GetUncategorizedPageGroupByClassId(id);
            var pageGroups = _PageGroupService.GetPageGroupsByClassId(id);

            ClassesEditOrCreateContentViewModel model = new ClassesEditOrCreateContentViewModel();
            model.Class = _ClassesService.GetClassById(id);

            // Root is an empty node with no PageGroup of its own. Its children are the groups
            // whose ParentGroupId is Guid.Empty, sorted by Order, each with its articles loaded.
            // Example: C (top level, Order 0), A (top level, Order 1) and B (parent A) give
            // Root.Nodes = [C, A] and A.Nodes = [B].
            model.Root = new PageGroupNode();

            model.Root.Nodes = (from node in pageGroups.Where(page_group => page_group.ParentGroupId == Guid.Empty)
                                orderby node.Order
                                select new PageGroupNode
                                {
                                    PageGroup = node,
                                    ArticleList = _PageArticleService.GetArticlesByPageGroupId(node.ID),

                                }).ToList();

            // ToList copies only the list. The PageGroupNode objects are the same references, so
            // the Nodes that FillRecursive assigns land in model.Root.
            FillRecursive(model.Root.Nodes.ToList(), pageGroups);

            ViewData.Model = model;
            return View();
        }

        /// <summary>
        /// Depth-first: each node gets as children the groups whose ParentGroupId equals its
        /// group's ID, ordered by Order, with one article query per group. A group whose parent ID
        /// matches no group is never reached and so never shown. Recursion stops at groups with no
        /// children, so it ends only when ParentGroupId links form no cycle.
        /// </summary>
        private void FillRecursive(List<PageGroupNode> list, IList<PageGroup> categories)
        {
            list.ForEach(item =>
            {
                item.Nodes = (from node in categories.Where(node => node.ParentGroupId == item.PageGroup.ID)
                              orderby node.Order
                              select new PageGroupNode
                              {
                                  PageGroup = node,
                                  ArticleList = _PageArticleService.GetArticlesByPageGroupId(node.ID)
                              }).ToList();

                FillRecursive(item.Nodes.ToList(), categories);
            });
        }

        #region PageArticle

        /// <summary>
        /// Here id is a class id; the group dropdown is filled with no preselection.
        /// </summary>
        public ActionResult CreatePageArticle(Guid id)
        {
            create_page_group_elements(id, null);
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post), ValidateInput(false)]
        public ActionResult CreatePageArticle(FormCollection values)
        {
            var newArticle = _PageArticleService.CreateNew();
            // Field names come from property lambdas, so renaming a property keeps the whitelist
            // in step. Any other posted fields are not bound.
            TryUpdateModel(newArticle, new[] {
                MemberUtil<PageArticle>.MemberName(m => m.PageGroupId),
                MemberUtil<PageArticle>.MemberName(m => m.Text),
                MemberUtil<PageArticle>.MemberName(m => m.Title),
                MemberUtil<PageArticle>.MemberName(m => m.Publish)
            }, values.ToValueProvider());

            if (ModelState.IsValid)
            {
                _PageArticleService.SaveOrUpdate(newArticle);

                // The class id is read from the article's group so the redirect returns to that
                // class's content page.
                var pageGroup = _PageGroupService.GetPageGroupById(newArticle.PageGroupId);
                var id = pageGroup.ClassId;

                return RedirectToAction<ClassesController>(c => c.EditOrCreateContent(id));
            }

            // On invalid input the dropdown is rebuilt for the class of the group that was posted.
            create_page_group_elements(_PageGroupService.GetPageGroupById(newArticle.PageGroupId).ClassId, null);
            return View();
        }

        /// <summary>
        /// Here id is a slug, not a Guid; the model may be null if no article matches.
        /// </summary>
        public ActionResult Article(string id)
        {
            ViewData.Model = _PageArticleService.GetArticleBySlug(id);
            return View();
        }

        /// <summary>
        /// Missing articles go to Index. The dropdown is filled for the article's class, with the
        /// current group's name passed as the selected value.
        /// </summary>
        public ActionResult EditArticle(string id)
        {
            var article = _PageArticleService.GetArticleBySlug(id);

            if (article == null) return RedirectToAction<ClassesController>(c => c.Index());

            var pageGroup = _PageGroupService.GetPageGroupById(article.PageGroupId);

            create_page_group_elements(pageGroup.ClassId, pageGroup.Name);

            ViewData.Model = article;
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post), ValidateInput(false)]
        public ActionResult UpdateArticle(FormCollection values)
        {
            // new Guid throws if the posted ID field is absent or malformed, so a form without a
            // valid ID fails before any lookup.
            var entity = _PageArticleService.GetArticleById(new Guid(values[MemberUtil<PageArticle>.MemberName(m => m.ID)]));

            // Ownership is checked before binding, so no posted values are applied to another
            // user's article.
            if (entity == null || entity.Username != User.Identity.Name) return RedirectToAction<ClassesController>(c => c.Index());

            TryUpdateModel(entity, new[] {
                MemberUtil<PageArticle>.MemberName(m => m.ID),
                MemberUtil<PageArticle>.MemberName(m => m.PageGroupId),
                MemberUtil<PageArticle>.MemberName(m => m.Text),
                MemberUtil<PageArticle>.MemberName(m => m.Title),
                MemberUtil<PageArticle>.MemberName(m => m.Publish)
            }, values.ToValueProvider());

            if (ModelState.IsValid)
            {
                _PageArticleService.SaveOrUpdate(entity);
                var pageGroup = _PageGroupService.GetPageGroupById(entity.PageGroupId);
                // The group is looked up after binding, so the redirect follows the group the
                // article now belongs to.
                return RedirectToAction<ClassesController>(c => c.EditOrCreateContent(pageGroup.ClassId));
            }
            else
            {
                var pageGroup = _PageGroupService.GetPageGroupById(entity.PageGroupId);
                create_page_group_elements(pageGroup.ClassId, null);
                return View();
            }
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult RemoveArticle(Guid id)
        {
            var entity = _PageArticleService.GetArticleById(id);

            if (entity != null && entity.Username == User.Identity.Name)
            {
                var pageGroup = _PageGroupService.GetPageGroupById(entity.PageGroupId);
                // The class id is captured before Remove so the redirect target is still known
                // afterwards.
                var classId = pageGroup.ClassId;

                _PageArticleService.Remove(entity);
                return RedirectToAction<ClassesController>(c => c.EditOrCreateContent(classId));
            }

            return RedirectToAction<ClassesController>(c => c.Index());
        }

        #endregion

        #region PageGroup

        /// <summary>
        /// The id is a class id. A placeholder group with ID Guid.Empty is appended so choosing "-
        /// Top level -" posts Guid.Empty as ParentGroupId, which EditOrCreateContent treats as top
        /// level.
        /// </summary>
        public ActionResult CreatePageGroup(Guid id)
        {
            // ViewData.Add throws if the key already exists, so each key is added once per
            // request.
            ViewData.Add("classId", id);

            var pageGroups = _PageGroupService.GetPageGroupsByClassId(id);
            pageGroups.Add(new PageGroup { ID = Guid.Empty, Name = "- Top level -" });

            ViewData.Add("pageGroups", pageGroups.ToSelectListItems("- Top level -"));
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LevelDownPageGroup(Guid pageGroupID)
        {
            var pageGroup = _PageGroupService.GetPageGroupById(pageGroupID);
            if (pageGroup == null || pageGroup.Username != User.Identity.Name) return RedirectToAction<ClassesController>(c => c.Index());
            _PageGroupService.LevelDown(pageGroup);
            return RedirectToAction<ClassesController>(c => c.EditOrCreateContent(pageGroup.ClassId));
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LevelUpPageGroup(Guid pageGroupID)
        {
            var pageGroup = _PageGroupService.GetPageGroupById(pageGroupID);
            if (pageGroup == null || pageGroup.Username != User.Identity.Name) return RedirectToAction<ClassesController>(c => c.Index());
            _PageGroupService.LevelUp(pageGroup);
            return RedirectToAction<ClassesController>(c => c.EditOrCreateContent(pageGroup.ClassId));
        }

		[AcceptVerbs(HttpVerbs.Post), ValidateInput(false)]
        public ActionResult CreatePageGroup(FormCollection values)
        {
            // The group is created for the ClassId posted in the form; a missing or malformed
            // ClassId makes new Guid throw.
            var newPageGroup = _PageGroupService.CreateNewPageGroup(new Guid(values[MemberUtil<PageGroup>.MemberName(m => m.ClassId)]));

            TryUpdateModel(newPageGroup, new[] {
                MemberUtil<PageGroup>.MemberName(m => m.Name),
                MemberUtil<PageGroup>.MemberName(m => m.ParentGroupId),
                MemberUtil<PageGroup>.MemberName(m => m.ClassId)
            }, values.ToValueProvider());

            if (ModelState.IsValid)
            {
                _PageGroupService.SaveOrUpdate(newPageGroup);

                return RedirectToAction<ClassesController>(c => c.EditOrCreateContent(newPageGroup.ClassId));
            }

            // On invalid input this repeats the GET setup, including the top-level placeholder, so
            // the form can be shown again.
            ViewData.Add("classId", newPageGroup.ClassId);
            var pageGroups = _PageGroupService.GetPageGroupsByClassId(newPageGroup.ClassId);
            pageGroups.Add(new PageGroup { ID = Guid.Empty, Name = "- Top level -" });
            ViewData.Add("pageGroups", pageGroups.ToSelectListItems("- Top level -"));
            return View();
        }

		/// <summary>
		/// The edited group is taken out of the parent choices so it is not offered as its own
		/// parent; its descendants stay in the list. This GET path does no owner check.
		/// </summary>
		public ActionResult EditPageGroup(Guid id)
        {
            var pageGroup = _PageGroupService.GetPageGroupById(id);
            ViewData.Model = pageGroup;
            ViewData.Add("classId", pageGroup.ClassId);

            var pageGroups = _PageGroupService.GetPageGroupsByClassId(pageGroup.ClassId);
            pageGroups.Remove(pageGroup);
            pageGroups.Add(new PageGroup { ID = Guid.Empty, Name = "- Top level -" });

            ViewData.Add("pageGroups", pageGroups.ToSelectListItems("- Top level -"));
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post), ValidateInput(false)]
        public ActionResult UpdatePageGroup(FormCollection values)
        {
            var pageGroup = _PageGroupService.GetPageGroupById(new Guid(values[MemberUtil<PageGroup>.MemberName(m => m.ID)]));

            if (pageGroup == null || pageGroup.Username != User.Identity.Name) return RedirectToAction<ClassesController>(c => c.Index());

            // Only Name and ParentGroupId are bound, so an update cannot move a group to another
            // class.
            TryUpdateModel(pageGroup, new[] {
                MemberUtil<PageGroup>.MemberName(m => m.Name),
                MemberUtil<PageGroup>.MemberName(m => m.ParentGroupId)
            }, values.ToValueProvider());

            if (ModelState.IsValid)
            {
                // Order is reset to 0, so the group sorts first among its siblings in
                // EditOrCreateContent. Example: siblings with Order 1 and 2 plus this group at 0
                // are listed with this group first. On ties, OrderBy keeps the order the service
                // returned.
                pageGroup.Order = 0;
                _PageGroupService.SaveOrUpdate(pageGroup);
                return RedirectToAction<ClassesController>(c => c.EditOrCreateContent(pageGroup.ClassId));
            }
            else
            {
                // On invalid input the dropdown lists every group of the class plus the top-level
                // placeholder.
                ViewData.Add("classId", pageGroup.ClassId);

                var pageGroups = _PageGroupService.GetPageGroupsByClassId(pageGroup.ClassId);
                pageGroups.Add(new PageGroup { ID = Guid.Empty, Name = "- Top level -" });

                ViewData.Add("pageGroups", pageGroups.ToSelectListItems("- Top level -"));
                return View();
            }
        }
        
		[AcceptVerbs(HttpVerbs.Post)]
        public ActionResult RemovePageGroup(Guid id)
        {
            var entity = _PageGroupService.GetPageGroupById(id);

            if (entity != null && entity.Username == User.Identity.Name)
            {
                // The class id is saved before removal so the redirect can be built. Whatever
                // happens to child groups and articles is left to the service.
                var classId = entity.ClassId;
                _PageGroupService.Remove(entity);
                
                return RedirectToAction<ClassesController>(c => c.EditOrCreateContent(classId));
            }

            return RedirectToAction<ClassesController>(c => c.Index());
        }

        #endregion

        #region Page Work

        /// <summary>
        /// Here id is a class id, used only to fill the group dropdown.
        /// </summary>
        public ActionResult CreatePageWork(Guid id)
        {
            create_page_group_elements(id, null);
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post), ValidateInput(false)]
        public ActionResult CreatePageWork(FormCollection values)
        {
            var newArticle = _LabWorkArticleService.CreateNewPageWork();

            TryUpdateModel(newArticle, new[] {
                MemberUtil<LabWorkArticle>.MemberName(m => m.PageGroupId),
                MemberUtil<LabWorkArticle>.MemberName(m => m.Publish),
                MemberUtil<LabWorkArticle>.MemberName(m => m.SubmissionEnd),
                MemberUtil<LabWorkArticle>.MemberName(m => m.Text),
                MemberUtil<LabWorkArticle>.MemberName(m => m.Title)
            }, values.ToValueProvider());

            // The group is looked up before the validity check because the slug needs both the
            // class name and the group name; an unknown group sends the user to Index.
            var pageGroup = _PageGroupService.GetPageGroupById(newArticle.PageGroupId);

            if (pageGroup == null) return RedirectToAction<ClassesController>(c => c.Index());

            var classID = pageGroup.ClassId;
            var className = _ClassesService.GetClassById(classID).Name;

            if (ModelState.IsValid)
            {

                // The slug source joins class name, group name and title with underscores.
                // Example: class "Physics", group "Week 1" and title "Lab 3" pass "Physics_Week
                // 1_Lab 3" to CreateSlugFrom.
                newArticle.Slug = _SlugService.CreateSlugFrom(className + "_" + pageGroup.Name + "_" + newArticle.Title);

                _LabWorkArticleService.SaveOrUpdate(newArticle);

                return RedirectToAction<ClassesController>(c => c.EditOrCreateContent(classID));
            }

            create_page_group_elements(classID, null);
            return View();
        }

        /// <summary>
        /// Loads a lab work by slug together with its submissions; an unknown slug redirects to
        /// Index before submissions are queried.
        /// </summary>
        public ActionResult Lab(string id)
        {
            ClassesLabWorkViewModel model = new ClassesLabWorkViewModel();

            model.LabWork = _LabWorkArticleService.GetLabWorkBySlug(id);
            if (model.LabWork == null) return RedirectToAction<ClassesController>(c => c.Index());
            model.Submissions = _SubmissionService.GetSubmissionsByLabWorkId(model.LabWork.ID);

            ViewData.Model = model;

            return View();
        }

        /// <summary>
        /// Same flow as EditArticle but for lab works: it looks the lab work up by slug, goes to
        /// Index if none is found, and preselects the current group by name.
        /// </summary>
        public ActionResult EditLabWork(string id)
        {
            var article = _LabWorkArticleService.GetLabWorkBySlug(id);

            if (article == null) return RedirectToAction<ClassesController>(c => c.Index());

            var pageGroup = _PageGroupService.GetPageGroupById(article.PageGroupId);

            create_page_group_elements(pageGroup.ClassId, pageGroup.Name);

            ViewData.Model = article;
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post), ValidateInput(false)]
        public ActionResult UpdateLabWork(FormCollection values)
        {
            var entity = _LabWorkArticleService.GetLabWorkArticleById(new Guid(values[MemberUtil<PageArticle>.MemberName(m => m.ID)]));

            // The owner check runs before binding, as in UpdateArticle.
            if (entity == null || entity.Username != User.Identity.Name) return RedirectToAction<ClassesController>(c => c.Index());

            // SubmissionEnd is bound here in addition to the page-article fields.
            TryUpdateModel(entity, new[] {
                MemberUtil<LabWorkArticle>.MemberName(m => m.ID),
                MemberUtil<LabWorkArticle>.MemberName(m => m.PageGroupId),
                MemberUtil<LabWorkArticle>.MemberName(m => m.Text),
                MemberUtil<LabWorkArticle>.MemberName(m => m.Title),
                MemberUtil<LabWorkArticle>.MemberName(m => m.Publish),
                MemberUtil<LabWorkArticle>.MemberName(m => m.SubmissionEnd)
            }, values.ToValueProvider());

            if (ModelState.IsValid)
            {
                _PageArticleService.SaveOrUpdate(entity);
                var pageGroup = _PageGroupService.GetPageGroupById(entity.PageGroupId);
                return RedirectToAction<ClassesController>(c => c.EditOrCreateContent(pageGroup.ClassId));
            }
            else
            {
                var pageGroup = _PageGroupService.GetPageGroupById(entity.PageGroupId);
                create_page_group_elements(pageGroup.ClassId, null);
                return View();
            }
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult RemoveLabWork(Guid id)
        {
            // The class id is read from the group before removal, so the redirect returns to the
            // same content page.
            var entity = _LabWorkArticleService.GetLabWorkArticleById(id);

            if (entity != null && entity.Username == User.Identity.Name)
            {
                var pageGroup = _PageGroupService.GetPageGroupById(entity.PageGroupId);
                var classId = pageGroup.ClassId;

                _LabWorkArticleService.Remove(entity);
                return RedirectToAction<ClassesController>(c => c.EditOrCreateContent(classId));
            }

            return RedirectToAction<ClassesController>(c => c.Index());
        }

        #endregion

        /// <summary>
        /// Builds the group dropdown for article and lab-work forms. It has no top-level
        /// placeholder, so content must be placed in a real group. "classId" is set through the
        /// indexer and may already exist, but "pageGroups" is added with Add, which throws on a
        /// duplicate key, so call this at most once per request.
        /// </summary>
        private void create_page_group_elements(Guid classId, String selected)
        {
            var pageGroups = _PageGroupService.GetPageGroupsByClassId(classId);

            var pageGroupsSelectListItem = pageGroups.ToSelectListItems(selected);

            ViewData["classId"] = classId;
            ViewData.Add("pageGroups", pageGroupsSelectListItem);

        }
        #endregion
    }
}
