/*
 * Lets any signed-in user submit feedback, and lets only the user named by
 * ConstantIdentifiers.SPECIAL_USER list and remove all feedback. Index sends that user straight to
 * the list. Register fills in the ID and the submitter on the server before passing the entry to
 * the feedback service.
 */
using System;
using System.Security.Principal;
using System.Web.Mvc;
using Universum.Infrastructure.Configuration;
using System.Collections.Generic;
using Microsoft.Web.Mvc;
using Universum.Model.Services.Feedbacks;
using Universum.Model.Domain.Feedbacks;

namespace Universum.Controllers
{
    /// <summary>
    /// Every action requires an authenticated user; Feedbacks and RemoveFeedback narrow this
    /// further to the special user.
    /// </summary>
    [Authorize]
    public class FeedbackController : UniversumController
    {
        #region Properties

        private IFeedbackService _FeedbackService { get; set; }

        #endregion

        #region .ctor

        public FeedbackController(IPrincipal principal, IFeedbackService feedbackService) : base(principal)
        {
            _FeedbackService = feedbackService;
        }

        #endregion

        #region Actions
        
        public ActionResult Index()
        {
            ViewData["message"] = "";
            
            // The == comparison is ordinal and case-sensitive.
            if (ConstantIdentifiers.SPECIAL_USER == CurrentUsername)
            {
                return this.RedirectToAction<FeedbackController>(it => it.Feedbacks());
            }
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [ValidateInput(false)]
        public ActionResult Register(Feedback feedback)
        {
            // Both the bound object and its Comment must be non-null before anything is stored.
            if (feedback.IsNotNull() && feedback.Comment.IsNotNull())
            {
                // Any ID or submitter value that was posted is replaced here, so clients cannot
                // choose either one.
                feedback.ID = Guid.NewGuid();
                feedback.SummitedBy = CurrentUsername;

                _FeedbackService.Register(feedback);

                ViewData["message"] = "Successfully registered comment";
            }
            else
            {
                ViewData["message"] = "Your feedback was not registered";
            }
            // Renders the Index view directly, without a redirect, so the message in ViewData
            // reaches the page.
            return View("Index");
        }

        [Authorize(Users = ConstantIdentifiers.SPECIAL_USER)]
        public ActionResult Feedbacks()
        {
            List<Feedback> feedbacks = _FeedbackService.GetAllFeedbacks();
            ViewData.Model = feedbacks;
            return View();
        }

        [Authorize(Users = ConstantIdentifiers.SPECIAL_USER)]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult RemoveFeedback(Guid id) {
            _FeedbackService.RemoveFeedback(id);
            return this.RedirectToAction<FeedbackController>(it => it.Feedbacks());
        }

        #endregion
    }
}
