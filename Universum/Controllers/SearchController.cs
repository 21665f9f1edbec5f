/*
 * Searches questions, blog articles or teacher articles by a query posted from a form. The POST
 * Index picks an indexing service by the posted place and stores the first page of hits in
 * TempData. It then redirects to a GET action for that kind of result, which renders the list
 * stored in TempData. The class-level Authorize lets any signed-in user search.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Universum.Infrastructure.Configuration;
using System.Security.Principal;
using Microsoft.Web.Mvc;
using Universum.Model.Domain.Blogs;
using Universum.Model.Domain.Classes;
using Universum.Model.Services.Indexing;
using Universum.Model.Domain.QuestionIT;

namespace Universum.Controllers
{
    [Authorize]
    public class SearchController : UniversumController
    {
        /// <summary>
        /// Key under which the POST Index hands results to the result actions through TempData.
        /// </summary>
        private const string DATA = "DATA";
        private const string SEARCH_FOR = "search-for";
        private IBlogArticleIndexingService _BlogArticleIndexingService;
        private ITeacherArticleIndexingService _TeacherArticleIndexingService;
        private IQuestionIndexingService _QuestionIndexingService;

        public SearchController(IPrincipal principal,
                                IBlogArticleIndexingService blogArticleIndexingService,
                                ITeacherArticleIndexingService teacherArticleIndexingService,
                                IQuestionIndexingService questionIndexingService) :
            base(principal)
        {
            _BlogArticleIndexingService = blogArticleIndexingService;
            _TeacherArticleIndexingService = teacherArticleIndexingService;
            _QuestionIndexingService = questionIndexingService;
        }

        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult Index()
        {
            ViewData.Model = new List<Model.Domain.Article>();
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Index(FormCollection values)
        {
            var place = values[ConstantIdentifiers.SEARCH_IN_PLACE];
            var q = values[SEARCH_FOR].ToString();
            // An empty query, or a place that matches no case, falls through and re-renders the
            // search page with an empty list.
            if (!q.IsNullOrEmpty())
            {
                switch(place)
                {
                    case ConstantIdentifiers.SEARCH_IN_QUESTIONS:
                        // Offset 0 and RESULTS_PER_PAGE ask for the first page of hits only.
                        List<Question> questions = _QuestionIndexingService.Find(q, 0, ConstantIdentifiers.RESULTS_PER_PAGE);
                        TempData[DATA] = questions;
                        // Redirecting instead of rendering directly means a browser refresh
                        // repeats a GET, not the form post.
                        return this.RedirectToAction(it => it.Questions());
                    case ConstantIdentifiers.SEARCH_IN_BLOGS:
                        List<BlogArticle> articles = _BlogArticleIndexingService.Find(q, 0, ConstantIdentifiers.RESULTS_PER_PAGE);
                        TempData[DATA] = articles;
                        return this.RedirectToAction(it => it.Blogs());
                    case ConstantIdentifiers.SEARCH_IN_TEACHER_ARTICLES:
                        List<PageArticle> teacherArticles = _TeacherArticleIndexingService.Find(q, 0, ConstantIdentifiers.RESULTS_PER_PAGE);
                        TempData[DATA] = teacherArticles;
                        return this.RedirectToAction(it => it.Articles());
                    default:
                        break;
                }
            }
            ViewData.Model = new List<Model.Domain.Article>();
            return View();
        }

        public ActionResult Articles()
        {
            // TempData holds the results only until they are read, so a refresh or a direct visit
            // finds nothing and shows an empty list.
            ViewData.Model = TempData[DATA] ?? new List<PageArticle>();
            return View();
        }


        public ActionResult Questions()
        {
            ViewData.Model = TempData[DATA] ?? new List<Question>();
            return View();
        }

        public ActionResult Blogs()
        {
            ViewData.Model = TempData[DATA] ?? new List<BlogArticle>();
            return View();
        }
    }
}
