/*
 * Lets one configured user rebuild the search indexes for questions, teacher articles and blog
 * articles on demand. Each action calls its service's ReBuildAll and then renders the shared Index
 * view.
 */
using System;
using System.Web.Mvc;
using Universum.Infrastructure.Configuration;
using Universum.Model.Domain;
using System.Security.Principal;
using System.Web.Security;
using Universum.Model.Services.Indexing;

namespace Universum.Controllers
{
/// <summary>
/// Only the user name held in ConstantIdentifiers.SPECIAL_USER passes this filter, so every action,
/// including Index, is closed to all other users, signed in or not.
/// </summary>
[System.Web.Mvc.AuthorizeAttribute(Users=ConstantIdentifiers.SPECIAL_USER)]
	public class ReIndexingController : UniversumController
	{
		private ITeacherArticleIndexingService _ArticleIndexing;
		IQuestionIndexingService _QuestionIndexing;
		IBlogArticleIndexingService _BlogIndexing;


		public ReIndexingController(IPrincipal principal,
			ITeacherArticleIndexingService articleIndexing,
			IQuestionIndexingService questionIndexing,
			IBlogArticleIndexingService blogIndexing)
			: base(principal)
		{
			_ArticleIndexing = articleIndexing;
			_BlogIndexing = blogIndexing;
			_QuestionIndexing = questionIndexing;
		}

		public ActionResult Index()
		{
			return View();
		}

		public ActionResult Questions()
		{
			_QuestionIndexing.ReBuildAll();
			// Rendering Index again sends the user back to the same page once the rebuild call
			// returns.
			return View("Index");
		}

		public ActionResult PageArticles()
		{
			_ArticleIndexing.ReBuildAll();
			return View("Index");
		}

		public ActionResult Blogs()
		{
			_BlogIndexing.ReBuildAll();
			return View("Index");
		}
	}
}
