using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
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

        [Authorize(Roles="Student")]
        public ActionResult Index()
        {
             MyClassesIndexViewModel model = new MyClassesIndexViewModel();

             model.SignedClasses = _SignupService.SignedForClasses();
             model.UnSignedClasses = _ClassesService.GetAllClasses().Where(it => !model.SignedClasses.Any(el => el.ID == it.ID)).ToList();

             ViewData.Model = model;
             return View();
        }

        [Authorize(Roles="Student")]
        public ActionResult Class(string id)
        {
             Class _Class = _ClassesService.GetClassBySlug(id);
             var dummy = _PageGroupService.GetPageGroupsByClassId(_Class.ID);
             var categories = dummy.Where(page_group => page_group.ParentGroupId == Guid.Empty).ToList();
             MyClassesClassViewModel viewModel = new MyClassesClassViewModel();

             viewModel.Root = new PageGroupNode();
             viewModel.Class = _Class;

             viewModel.Root.Nodes = dummy.Where(node => node.ParentGroupId == Guid.Empty)
                                              .OrderBy(node => node.Order)
                                              .Select(node => new PageGroupNode() 
                                                                  { 
                                                                    PageGroup = node, 
                                                                    ArticleList = _PageArticleService.GetPublishedArticlesByPageGroupId(node.ID)
                                                                  }
                                                     )
                                              .ToList();

            FillRecursive(viewModel.Root.Nodes.ToList(), dummy);

            ViewData.Model = viewModel;
            return View();
        }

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

        [Authorize(Roles="Student")]
        public ActionResult Article(string id)
        {
            MyClassesArticleViewModel viewModel = new MyClassesArticleViewModel();
            viewModel.Article = _PageArticleService.GetArticleBySlug(id);
            viewModel.Class = _ClassesService.GetClassById(_PageGroupService.GetPageGroupById(viewModel.Article.PageGroupId).ClassId);

            if(_SignupService.SignedForClasses().Contains(viewModel.Class))
            {
                ViewData.Model = viewModel;
                return View();
            }

            return this.RedirectToAction(it => it.Index());
        }

        [Authorize(Roles="Student")]
        public ActionResult Lab(string id)
        {
            MyClassesLabViewModel viewModel = new MyClassesLabViewModel();
            viewModel.Lab = _LabWorkArticleService.GetLabWorkBySlug(id);
            if (viewModel.Lab == null) return this.RedirectToAction(it => it.Index());
            viewModel.Submission = _SubmissionService.CreateNewSubmissionOrGetBy(viewModel.Lab.ID, User.Identity.Name);
            viewModel.Class = _ClassesService.GetClassById(_PageGroupService.GetPageGroupById(viewModel.Lab.PageGroupId).ClassId);

            if (_SignupService.SignedForClasses().Contains(viewModel.Class).IsFalse()) return this.RedirectToAction(it => it.Index());

            ViewData.Model = viewModel;
            return View();
        }

        [Authorize(Roles="Student")]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult SignUp(Guid id)
        {
            _SignupService.SignUpFor(id);
            return this.RedirectToAction(c => c.Index());
        }

        [Authorize(Roles="Student")]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Submit(HttpPostedFileBase workFile, LabWorkSubmission submission)
        {
            var lab = _LabWorkArticleService.GetLabWorkArticleById(submission.LabWorkArticleId);
            _SubmissionService.Register(submission, workFile);
            
            return this.RedirectToAction(c => c.Lab(lab.Slug));
        }

        [Authorize(Roles="Teacher, Student")]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Download(Guid id)
        {
            LabWorkSubmission submission = _SubmissionService.GetSubmisionById(id);

            if(submission != null)
            {
                var file = _SubmissionService.GetFileSubmisionStream(submission);
                return new FileStreamResult(file, 
                                            submission.ContentType ?? "application/zip"){FileDownloadName=submission.FileName};
            }
            return this.RedirectToAction(c => c.Index());
        }
    }
}
