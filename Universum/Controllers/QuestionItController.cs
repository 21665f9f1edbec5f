/*
 * Serves the question-and-answer pages for signed-in users: paged question lists, one question
 * with its replies, creating and editing questions and replies, and posted ratings, offensive
 * flags and answer marks. Every action reads or writes through the injected question service. The
 * slug service turns a title into the slug that Show uses to look a question up. The list actions
 * share one pattern: the route id is a page number raised to at least 1, then passed to the
 * service minus one, with the fixed page size. Rating and flag posts return an empty result, and
 * edits check ownership by comparing the stored Username with the current identity name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Universum.Infrastructure.Configuration;
using System.Security.Principal;
using Microsoft.Web.Mvc;
using Universum.Model.Services.QuestionIt;
using Universum.Views.QuestionIt;
using Universum.Model.Domain.QuestionIT;
using Universum.Model.Services;
using FlimFlan.ReadableRex;


namespace Universum.Controllers
{
    /// <summary>
    /// Every action needs an authenticated user; a few actions narrow this further to the single
    /// user named by ConstantIdentifiers.SPECIAL_USER.
    /// </summary>
    [Authorize]
    public class QuestionItController : UniversumController
    {
        /// <summary>
        /// Both services are set only in the constructor and are never reassigned.
        /// </summary>
        IQuestionService _Service;
        IFriendlyUrlService _SlugService;
        /// <summary>
        /// Shared view name, so the filtered lists and the offensive list all render with the Index
        /// view.
        /// </summary>
        const string VIEW_INDEX = "Index";
        /// <summary>
        /// Binding whitelist for Create: only Title and Text are taken from the form, so ID, Slug
        /// and other fields cannot be posted in.
        /// </summary>
        private const string acceptedPropertiesOnCreateAndUpdate = "Title,Text";

        /// <summary>
        /// The principal is passed to the base class constructor; CurrentUsername, used below,
        /// comes from that base class.
        /// </summary>
        public QuestionItController(IPrincipal principal, IQuestionService questionService, IFriendlyUrlService slugService)
            : base(principal)
        {
            _SlugService = slugService;
            _Service = questionService;
        }

        public ActionResult RefreshQuestion(Guid id)
        {
            // Renders only the DisplayUC partial for the question fetched by id, not a full page.
            return PartialView("DisplayUC", _Service.GetQuestionById(id));
        }

        public ActionResult Index(int id = 0)
        {
            // The user named by SPECIAL_USER never gets the regular list and is sent to page 1 of
            // the offensive questions instead.
            if (ConstantIdentifiers.SPECIAL_USER == this.CurrentUsername)
            {
                return RedirectToAction<QuestionItController>(x => x.OffensiveQuestion(1));
            }
            QuestionIndexViewModel viewModel = new QuestionIndexViewModel();
            viewModel.QuestionsCount = _Service.GetQuestionsCount();
            viewModel.QuestionsPerPage = ConstantIdentifiers.RESULTS_PER_PAGE;
            // Pages start at 1, so the default id 0 or a negative id becomes page 1. The service
            // gets StartIndex - 1: id 3 gives StartIndex 3, and the service is called with 2 and
            // RESULTS_PER_PAGE.
            viewModel.StartIndex = Math.Max(1, id);
            viewModel.Questions = _Service.GetQuestionsFor(viewModel.StartIndex - 1, viewModel.QuestionsPerPage);

            this.ViewData.Model = viewModel;
            return View();
        }

        [Authorize(Users=ConstantIdentifiers.SPECIAL_USER)]
        public ActionResult OffensiveQuestion(int id)
        {
            QuestionIndexViewModel viewModel = new QuestionIndexViewModel();
            viewModel.QuestionsPerPage = ConstantIdentifiers.RESULTS_PER_PAGE;
            viewModel.StartIndex = Math.Max(1, id);
            viewModel.Questions = _Service.GetOffensiveQuestionsFor(viewModel.StartIndex - 1, viewModel.QuestionsPerPage);
            // Here the count is the number of questions returned for this page, not a total from
            // GetQuestionsCount as in the other lists.
            viewModel.QuestionsCount = viewModel.Questions.Count;
            this.ViewData.Model = viewModel;
            return View(VIEW_INDEX);
        }

        public ActionResult Create()
        {
            return View();
        }

        /// <summary>
        /// ValidateInput(false) lets Title and Text contain markup that ASP.NET request validation
        /// would otherwise reject.
        /// </summary>
        [HttpPost, ValidateInput(false)]
        public ActionResult Create([Bind(Include = acceptedPropertiesOnCreateAndUpdate)] Question question)
        {
            if (this.ModelState.IsValid)
            {
                // The new entity comes from the service, and only Title and Text are copied from
                // the bound object; the slug is derived from the title.
                Question q = _Service.CreateQuestion();
                q.Slug = _SlugService.CreateSlugFrom(question.Title);
                q.Title = question.Title;
                q.Text = question.Text;
                // A second validation runs on the built entity. If either check fails, the Create
                // view is shown again.
                if (ValidateArticle(q).IsValid)
                {
                    _Service.SaveOrUpdate(q);
                    return RedirectToAction<QuestionItController>(x => x.Index(0));
                }
            }
            return View();
        }

        [HttpPost, ValidateInput(false)]
        public ActionResult SaveReply([Bind(Include = "QuestionId,Text")] QuestionReply reply)
        {
            // A reply is saved only if the posted QuestionId names an existing question and the
            // model state is valid.
            Question question = _Service.GetQuestionById(reply.QuestionId);
            if (question != null && this.ModelState.IsValid)
            {
                // The ID, author and timestamps are set here on the server, because Bind accepts
                // only QuestionId and Text from the form.
                reply.ID = Guid.NewGuid();
                reply.Username = this.CurrentUsername;
                // Publish and Created get the same local time value.
                reply.Publish = reply.Created = DateTime.Now;
                _Service.SaveOrUpdateReply(reply);
            }
            // An unknown question sends the user back to the list. Otherwise they return to the
            // question page by its slug, whether or not the reply was saved.
            if (question == null) return RedirectToAction<QuestionItController>(x => x.Index(0));
            return RedirectToAction<QuestionItController>(x => x.Show(question.Slug));
        }

        /// <summary>
        /// Uses the same paging steps as Index and renders the Index view; QuestionsCount is the
        /// total of all questions, not of the filtered set.
        /// </summary>
        public ActionResult Unanswered(int id)
        {
            QuestionIndexViewModel viewModel = new QuestionIndexViewModel();
            viewModel.QuestionsCount = _Service.GetQuestionsCount();
            viewModel.QuestionsPerPage = ConstantIdentifiers.RESULTS_PER_PAGE;
            viewModel.StartIndex = Math.Max(1, id);
            viewModel.Questions = _Service.GetUnansweredQuestions(viewModel.StartIndex - 1, viewModel.QuestionsPerPage);
            this.ViewData.Model = viewModel;
            return View(VIEW_INDEX);
        }

        /// <summary>
        /// Same paging as Unanswered, with the page taken from GetAnsweredQuestions.
        /// </summary>
        public ActionResult Answered(int id)
        {
            QuestionIndexViewModel viewModel = new QuestionIndexViewModel();
            viewModel.QuestionsCount = _Service.GetQuestionsCount();
            viewModel.QuestionsPerPage = ConstantIdentifiers.RESULTS_PER_PAGE;
            viewModel.StartIndex = Math.Max(1, id);
            viewModel.Questions = _Service.GetAnsweredQuestions(viewModel.StartIndex - 1, viewModel.QuestionsPerPage);
            this.ViewData.Model = viewModel;
            return View(VIEW_INDEX);
        }

        /// <summary>
        /// Same paging again, with the page taken from GetHottestQuestions.
        /// </summary>
        public ActionResult Hottest(int id)
        {
            QuestionIndexViewModel viewModel = new QuestionIndexViewModel();
            viewModel.QuestionsCount = _Service.GetQuestionsCount();
            viewModel.QuestionsPerPage = ConstantIdentifiers.RESULTS_PER_PAGE;
            viewModel.StartIndex = Math.Max(1, id);
            viewModel.Questions = _Service.GetHottestQuestions(viewModel.StartIndex - 1, viewModel.QuestionsPerPage);
            this.ViewData.Model = viewModel;
            return View(VIEW_INDEX);
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult PlusQuestionReply(Guid id)
        {
            // The rating is read, changed by one and saved back; no username is passed, unlike
            // PlusQuestion. An unknown id changes nothing.
            QuestionReply reply = _Service.GetQuestionReplyById(id);
            if (reply != null)
            {
                reply.Rating += 1;
                _Service.SaveOrUpdateReply(reply);
            }

            return new EmptyResult();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult MinusQuestionReply(Guid id)
        {
            // Works like PlusQuestionReply but lowers the rating by one.
            QuestionReply reply = _Service.GetQuestionReplyById(id);
            if (reply != null)
            {
                reply.Rating -= 1;
                _Service.SaveOrUpdateReply(reply);
            }

            return new EmptyResult();
        }

        /// <summary>
        /// The id here is the slug, not the Guid. The question's ID is then used to fetch its
        /// replies and a new reply for the reply form.
        /// </summary>
        public ActionResult Show(string id)
        {
            Question question = _Service.GetQuestionBySlug(id);
            IList<QuestionReply> replies = _Service.GetRepliesFor(question.ID);
            QuestionReply newReply = _Service.GetNewReplyFor(question.ID);
            QuestionShowViewModel viewModel = new QuestionShowViewModel();
            viewModel.Question = question;
            viewModel.Replies = replies;
            viewModel.NewReply = newReply;
            this.ViewData.Model = viewModel;
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult PlusQuestion(Guid id)
        {
            // The change is made inside the service, which also receives the current username.
            _Service.PlusRatingOnQuestion(id, this.CurrentUsername);
            return new EmptyResult();
        }
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult MinusQuestion(Guid id)
        {
            _Service.MinusRatingOnQuestion(id, this.CurrentUsername);
            return new EmptyResult();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult MarkQuestionAsOffensive(Guid id)
        {
            // The question is loaded first and passed to the service with the current username; an
            // unknown id is ignored.
            Question question = _Service.GetQuestionById(id);
            if (question != null)
            {
                _Service.MarkQuestionAsOffensive(question, this.CurrentUsername);
            }
            return new EmptyResult();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult UnMarkQuestionAsOffensive(Guid id)
        {
            Question question = _Service.GetQuestionById(id);
            if (question != null)
            {
                _Service.UnMarkQuestionAsOffensive(question, this.CurrentUsername);
            }
            return new EmptyResult();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult MarkQuestionReplyAsOffensive(Guid id)
        {
            // Reply flags pass no username to the service, unlike question flags.
            QuestionReply reply = _Service.GetQuestionReplyById(id);
            if (reply != null)
            {
                _Service.MarkQuestionReplyAsOffensive(reply);
            }
            return new EmptyResult();
        }
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult UnMarkQuestionReplyAsOffensive(Guid id)
        {
            QuestionReply reply = _Service.GetQuestionReplyById(id);
            if (reply != null)
            {
                _Service.UnMarkQuestionReplyAsOffensive(reply);
            }
            return new EmptyResult();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult MarkQuestionReplyAsAnswer(Guid id)
        {
            // Only the author of the question may mark a reply as its answer. Both the reply and
            // the question are updated, the reply first.
            QuestionReply reply = _Service.GetQuestionReplyById(id);
            if (reply != null)
            {
                Question question = _Service.GetQuestionById(reply.QuestionId);
                if (question.Username == base.User.Identity.Name)
                {
                    _Service.MarkQuestionReplyAsAnswer(reply);
                    _Service.MarkQuestionAsAnswered(question);
                }
            }
            return new EmptyResult();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult UnMarkQuestionReplyAsAnswer(Guid id)
        {
            // Undoes MarkQuestionReplyAsAnswer under the same author check.
            QuestionReply reply = _Service.GetQuestionReplyById(id);
            if (reply != null)
            {
                Question question = _Service.GetQuestionById(reply.QuestionId);
                if (question.Username == base.User.Identity.Name)
                {
                    _Service.UnMarkQuestionReplyAsAnswer(reply);
                    _Service.UnMarkQuestionAsAnswered(question);
                }
            }
            return new EmptyResult();
        }

        /// <summary>
        /// Loads the reply into the edit form; the ownership check is made in the posted overload.
        /// </summary>
        public ActionResult EditReply(Guid id)
        {
            this.ViewData.Model = _Service.GetQuestionReplyById(id);
            return View();
        }

        [ValidateInput(false), AcceptVerbs(HttpVerbs.Post)]
        public ActionResult EditReply([Bind(Include="ID,Title,Text")] QuestionReply reply)
        {
            // Changes are copied onto the stored entity, so only Text and Title can change, and
            // only when the current identity name matches the reply's author.
            QuestionReply updatedEntity = _Service.GetQuestionReplyById(reply.ID);
            if ((updatedEntity != null) && (updatedEntity.Username == base.User.Identity.Name))
            {
                updatedEntity.Text = reply.Text;
                updatedEntity.Title = reply.Title;
                _Service.SaveOrUpdateReply(updatedEntity);
                // After saving, the parent question is loaded again to redirect to its slug.
                return RedirectToAction<QuestionItController>(x => x.Show(_Service.GetQuestionById(updatedEntity.QuestionId).Slug));
            }
            return View();
        }

        [ValidateInput(false), AcceptVerbs(HttpVerbs.Post)]
        public ActionResult EditQuestion([Bind(Include="ID,Title,Text")] Question question)
        {
            // Uses the same owner check as EditReply. The slug is rebuilt from the new title, so
            // the question's Show address changes when its title does.
            Question updatedEntity = _Service.GetQuestionById(question.ID);
            if ((updatedEntity != null) && (updatedEntity.Username == base.User.Identity.Name))
            {
                updatedEntity.Text = question.Text;
                updatedEntity.Title = question.Title;
                updatedEntity.Slug = _SlugService.CreateSlugFrom(updatedEntity.Title);
                _Service.SaveOrUpdate(updatedEntity);
                return RedirectToAction<QuestionItController>(x => x.Show(updatedEntity.Slug));
            }
            return View();
        }

        /// <summary>
        /// GET overload that fills the edit form with the stored question.
        /// </summary>
        public ActionResult EditQuestion(Guid id)
        {
            this.ViewData.Model = _Service.GetQuestionById(id);
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult RemoveQuestion(Guid id)
        {
            // Only the question's author may remove it; any other request does nothing and still
            // gets an empty result.
            Question question = _Service.GetQuestionById(id);
            if ((question != null) && (question.Username == base.User.Identity.Name))
            {
                _Service.RemoveQuestion(question);
            }
            return new EmptyResult();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult RemoveReply(Guid id)
        {
            QuestionReply reply = _Service.GetQuestionReplyById(id);
            // Either the reply's author or the question's author may remove a reply. On success
            // the caller is redirected to the question page; otherwise an empty result is
            // returned.
            if (reply.IsNotNull())
            {
                Question question = _Service.GetQuestionById(reply.QuestionId);
                if (reply.Username == base.User.Identity.Name || question.Username == base.User.Identity.Name)
                {
                    _Service.RemoveQuestionReply(reply);
                    return RedirectToAction<QuestionItController>(x => x.Show(question.Slug));
                }
            }

            return new EmptyResult();
        }

        /// <summary>
        /// Limited to SPECIAL_USER. The id goes straight to the service without loading the
        /// question, and the user is then sent to page 1 of the offensive questions.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Post), Authorize(Users=ConstantIdentifiers.SPECIAL_USER)]
        public ActionResult UnMarkQuestionAsOffensiveBySuperUser(Guid id)
        {
            _Service.UnMarkQuestionAsOffensiveBySuperUser(id);
            return RedirectToAction<QuestionItController>(x => x.OffensiveQuestion(1));
        }
    }
}
