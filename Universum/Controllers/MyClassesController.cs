/*
 * Gives students their class pages. Index splits all classes into those the current student signed
 * up for and the rest. Class builds an ordered tree of a class's page groups, each with its
 * published articles. Article and Lab show content only when the class that owns its page group is
 * among the student's signed classes, and otherwise redirect to Index. SignUp, Submit and Download
 * are POST actions: SignUp and Submit hand work to the services and then redirect, and Download
 * streams a stored lab submission file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Universum.Infrastructure.Configuration;
using System.Security.Principal;
using Microsoft.Web.Mvc;
using Universum.Model.Domain;
using Universum.Model.Domain.Classes;  
using Universum.Model.Domain.MyClasses; 
using Universum.Model.Services.Classes;
using Universum.Model.Services.MyClasses;
using Universum.Views.MyClasses;
using Universum.Views.Classes;

namespace Universum.Controllers
{
    public class MyClassesController : UniversumController
    {
        private IClassesService _ClassesService;
        private IPageArticleService _PageArticleService;
        private ILabWorkArticleService _LabWorkArticleService;
        private IPageGroupService _PageGroupService;
        private ISubmissionService _SubmissionService;
        private ISignupService _SignupService;

        /// <summary>
        /// Takes its services from the caller and keeps them for the life of the controller, and
        /// passes the principal to the base controller.
        /// </summary>
        public MyClassesController(IPrincipal principal,  IClassesService classesService, ILabWorkArticleService labWorkArticleService, IPageArticleService pageArticleService, IPageGroupService pageGroupService, ISubmissionService submissionService, ISignupService signupService):
            base(principal)
        {
            _ClassesService = classesService;
            _LabWorkArticleService = labWorkArticleService;
            _PageArticleService = pageArticleService;
            _PageGroupService = pageGroupService;
            _SubmissionService = submissionService;
            _SignupService = signupService;
        }

        [Authorize(Roles=ConstantIdentifiers.ROLE_OF_STUDENT)]
        public ActionResult Index()
        {
             MyClassesIndexViewModel model = new MyClassesIndexViewModel();

             model.SignedClasses = _SignupService.SignedForClasses();
             // Classes are matched by ID, so any class whose ID appears among the signed classes
             // is left out, and all others are offered for sign-up.
             model.UnSignedClasses = _ClassesService.GetAllClasses().Where(it => !model.SignedClasses.Any(el => el.ID == it.ID)).ToList();

             ViewData.Model = model;
             return View();
        }

        [Authorize(Roles=ConstantIdentifiers.ROLE_OF_STUDENT)]
        public ActionResult Class(string id)
        {
             Class @class = _ClassesService.GetClassBySlug(id);
             var pageGroups = _PageGroupService.GetPageGroupsByClassId(@class.ID);
             MyClassesClassViewModel viewModel = new MyClassesClassViewModel();

             viewModel.Root = new PageGroupNode();
             viewModel.Class = @class;

             // Only groups with an empty ParentGroupId become top-level nodes, sorted by Order;
             // FillRecursive then hangs the rest beneath them.
             viewModel.Root.Nodes = pageGroups.Where(node => node.ParentGroupId == Guid.Empty)
                                              .OrderBy(node => node.Order)
                                              .Select(node => new PageGroupNode() 
                                                                  { 
                                                                    PageGroup = node, 
                                                                    ArticleList = _PageArticleService.GetPublishedArticlesByPageGroupId(node.ID)
                                                                  }
                                                     )
                                              .ToList();

            FillRecursive(viewModel.Root.Nodes.ToList(), pageGroups);

            ViewData.Model = viewModel;
            return View();
        }

        /// <summary>
        /// Fills each node's Nodes with the groups whose ParentGroupId is that node's group ID,
        /// sorted by Order, and then recurses into them. ToList copies the list but not the nodes,
        /// so the nodes being filled are the same objects that the parent holds. For example, with
        /// A (top, order 2), B (top, order 1) and C (parent A), the root holds [B, A] and A.Nodes
        /// holds [C]. A group whose parent matches no group in the list never reaches the tree.
        /// </summary>
        private void FillRecursive(List<PageGroupNode> list, IList<PageGroup> categories)
        {
             list.ForEach(item =>
             {
                item.Nodes = categories.Where(node => node.ParentGroupId == item.PageGroup.ID)
                                    .OrderBy(node => node.Order)
                                    .Select(node => new PageGroupNode() 
                                                     { 
                                                        PageGroup = node, 
                                                        ArticleList = _PageArticleService.GetPublishedArticlesByPageGroupId(node.ID)
                                                     })
                                    .ToList();

                FillRecursive(item.Nodes.ToList(), categories);
             });
        }

        [Authorize(Roles=ConstantIdentifiers.ROLE_OF_STUDENT)]
        public ActionResult Article(string id)
        {
            MyClassesArticleViewModel viewModel = new MyClassesArticleViewModel();
            viewModel.Article = _PageArticleService.GetArticleBySlug(id);
            // The owning class is reached in two steps: from the article's page group, then from
            // that group's ClassId.
            viewModel.Class = _ClassesService.GetClassById(_PageGroupService.GetPageGroupById(viewModel.Article.PageGroupId).ClassId);

            // Contains relies on Class's own equality, not on the ID comparison that Index uses.
            if(_SignupService.SignedForClasses().Contains(viewModel.Class))
            {
                ViewData.Model = viewModel;
                return View();
            }

            return this.RedirectToAction(it => it.Index());
        }

        [Authorize(Roles=ConstantIdentifiers.ROLE_OF_STUDENT)]
        public ActionResult Lab(string id)
        {
            MyClassesLabViewModel viewModel = new MyClassesLabViewModel();
            viewModel.Lab = _LabWorkArticleService.GetLabWorkBySlug(id);
            // An unknown slug redirects before any submission is created or fetched.
            if (viewModel.Lab == null) return this.RedirectToAction(it => it.Index());
            // Gets the current user's submission for this lab by login name, creating one if none
            // exists, so the view always has one to show.
            viewModel.Submission = _SubmissionService.CreateNewSubmissionOrGetBy(viewModel.Lab.ID, User.Identity.Name);
            viewModel.Class = _ClassesService.GetClassById(_PageGroupService.GetPageGroupById(viewModel.Lab.PageGroupId).ClassId);

            if (_SignupService.SignedForClasses().Contains(viewModel.Class).IsFalse()) return this.RedirectToAction(it => it.Index());

            ViewData.Model = viewModel;
            return View();
        }

        [Authorize(Roles=ConstantIdentifiers.ROLE_OF_STUDENT)]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult SignUp(Guid id)
        {
            _SignupService.SignUpFor(id);
            return this.RedirectToAction(c => c.Index());
        }

        [Authorize(Roles=ConstantIdentifiers.ROLE_OF_STUDENT)]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Submit(HttpPostedFileBase workFile, LabWorkSubmission submission)
        {
            // The lab is looked up only to get its slug, so the redirect can return to the same
            // Lab page after the file is registered.
            var lab = _LabWorkArticleService.GetLabWorkArticleById(submission.LabWorkArticleId);
            _SubmissionService.Register(submission, workFile);
            
            return this.RedirectToAction(c => c.Lab(lab.Slug));
        }

        /// <summary>
        /// Open to teachers as well as students, because both need to fetch submitted files.
        /// </summary>
        [Authorize(Roles=ConstantIdentifiers.ROLE_OF_TEACHER_OR_STUDENT)]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Download(Guid id)
        {
            LabWorkSubmission submission = _SubmissionService.GetSubmissionById(id);

            if(submission != null)
            {
                var file = _SubmissionService.GetFileSubmissionStream(submission);
                // If the submission has no stored content type, the zip constant is used instead.
                // FileDownloadName makes the browser save the file under its submitted name.
                return new FileStreamResult(file, 
                                            submission.ContentType ?? ConstantIdentifiers.FILETYPE_APPLICATION_ZIP){FileDownloadName=submission.FileName};
            }
            // An unknown submission ID goes back to Index instead of returning an error.
            return this.RedirectToAction(c => c.Index());
        }
    }
}
