/*
 * Creates, slugs, looks up and removes LabWorkArticle entities in the repository for the current
 * principal. Removing by page group also removes each article's submissions through
 * ISubmissionService, which is resolved from StructureMap when needed instead of being injected.
 */
using System;
using System.Security.Principal;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries;
using Universum.Infrastructure.Persistence.Queries.Classes;
using Universum.Model.Domain;
using Universum.Model.Domain.Classes;
using Universum.Model.Services.MyClasses;
using StructureMap;
using System.Linq;

namespace Universum.Model.Services.Classes
{
    public class LabWorkArticleServiceImpl : ILabWorkArticleService
    {
        private IPrincipal _Principal;
        private IFriendlyUrlService _FriendlyUrlService;
        private IRepository _Repository;

        /// <summary>
        /// Resolved from the container on each access.
        /// </summary>
        private ISubmissionService SubmissionService
        {
            get
            {
                return ObjectFactory.GetInstance<ISubmissionService>(); 
            }
        }

        public LabWorkArticleServiceImpl(IPrincipal principal, IFriendlyUrlService slugService, IRepository repository)
        {

            _Principal = principal;
            _FriendlyUrlService = slugService;
            _Repository = repository;       
        }

        public LabWorkArticle CreateNewPageWork()
        {
            // Prefilled with local time, a new Guid and the current username. Nothing is stored
            // until SaveOrUpdate is called.
            return new LabWorkArticle
            {
                Created = DateTime.Now,
                ID = Guid.NewGuid(),
                Username = _Principal.Identity.Name
            };
        }

        public void SaveOrUpdate(LabWorkArticle labWork)
        {
            // The slug source is the ID converted through ToInt, then '-', then the title. If
            // ToInt gave 42 and the title were "Intro Lab", the source would be "42-Intro Lab".
            // Two lab works with the same title therefore get different slugs as long as their
            // numbers differ.
            var slugSource = new System.Text.StringBuilder(labWork.ID.ToInt().ToString()).Append('-').Append(labWork.Title);
            labWork.Slug = _FriendlyUrlService.CreateSlugFrom(slugSource.ToString());
            _Repository.SaveOrUpdate(labWork);
        }

        public System.Collections.Generic.IList<LabWorkArticle> GetLabWorkByPageGroupId(Guid guid)
        {
            var query = new LabWorkArticleByPageGroupId(guid);
            // Ordered by Publish, ascending.
            return _Repository.Query(query).OrderBy(it => it.Publish).ToList();
        }

        public LabWorkArticle GetLabWorkBySlug(string id)
        {
            var query = new LabWorkArticleBySlug(id);
            // Null when no article matches; if several share a slug, the first one returned is
            // used.
            return _Repository.Query(query).FirstOrDefault();
        }

        public LabWorkArticle GetLabWorkArticleById(Guid guid)
        {
            return _Repository.Load<LabWorkArticle>(guid);
        }

        public void Remove(LabWorkArticle entity)
        {
            _Repository.Remove(entity);
        }

        public void RemoveByPageGroupId(Guid pageGroupId)
        {
            var query = new LabWorkArticleByPageGroupId(pageGroupId);
            var labWorkArticles = _Repository.Query(query);
            foreach (var article in labWorkArticles)
            {               
                    // Submissions that belong to the lab work are removed before the lab work
                    // itself.
                    SubmissionService.RemoveByLabWorkId(article.ID);

                _Repository.Remove(article);
            }
        }
    }
}
