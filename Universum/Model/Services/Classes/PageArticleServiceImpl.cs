using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Text;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries.Classes;
using Universum.Model.Domain.Classes;
using Universum.Model.Services.Indexing;

namespace Universum.Model.Services.Classes
{
    /// <summary>
    /// Service for teacher articles. Lab works are page articles too, so the lists by page group
    /// hold them as well. Saves and removals reach the teacher-article search index.
    /// </summary>
    public class PageArticleServiceImpl : IPageArticleService
    {
        private IRepository _Repository;
        private IPrincipal _Principal;
        private IFriendlyUrlService _FriendlyUrlService;
        private ITeacherArticleIndexingService _TeacherArticleIndexingService;

        public PageArticleServiceImpl(IRepository repository, IPrincipal principal, IFriendlyUrlService friendlyUrlService, ITeacherArticleIndexingService teacherArticleIndexingService)
        {
            _Repository = repository;
            _Principal = principal;
            _FriendlyUrlService = friendlyUrlService;
            _TeacherArticleIndexingService = teacherArticleIndexingService;
        }

        /// <summary>
        /// Ordered by the Publish value of each article.
        /// </summary>
        public IList<PageArticle> GetArticlesByPageGroupId(Guid guid)
        {
            return _Repository.Query(new PageArticleByPageGroupId(guid)).ToList().OrderBy(it => it.Publish).ToList();
        }

        /// <summary>
        /// A fresh, unsaved article owned by the current principal.
        /// </summary>
        public PageArticle CreateNew()
        {
            return new PageArticle
                       {
                           ID = Guid.NewGuid(),
                           Username = _Principal.Identity.Name,
                           Created = DateTime.Now
                       };
        }

        /// <summary>
        /// The slug is rebuilt from the ID and current title on every save, as for lab works.
        /// Stored first, then indexed.
        /// </summary>
        public void SaveOrUpdate(PageArticle newArticle)
        {
            var slugSource = new StringBuilder(newArticle.ID.ToInt().ToString()).Append('-').Append(newArticle.Title);
            newArticle.Slug = _FriendlyUrlService.CreateSlugFrom(slugSource.ToString());

            _Repository.SaveOrUpdate(newArticle);
            _TeacherArticleIndexingService.Update(newArticle);
        }

        /// <summary>
        /// Returns null when no article has this slug.
        /// </summary>
        public PageArticle GetArticleBySlug(string slug)
        {
            return _Repository.Query(new PageArticleBySlug(slug)).FirstOrDefault();
        }

        public PageArticle GetArticleById(Guid guid)
        {
            return _Repository.Load<PageArticle>(guid);
        }

        public void Remove(PageArticle entity)
        {
            _Repository.Remove(entity);
            _TeacherArticleIndexingService.Remove(entity);
        }

        public void RemoveByPageGroupId(Guid guid)
        {
            var articles = _Repository.Query(new PageArticleByPageGroupId(guid)).ToList();
            foreach (var article in articles)
            {
                Remove(article);
            }
        }

        /// <summary>
        /// Only the articles whose Publish date has come, ordered by it.
        /// </summary>
        public IList<PageArticle> GetPublishedArticlesByPageGroupId(Guid guid)
        {
            var now = DateTime.Now;
            return _Repository.Query(new PageArticleByPageGroupId(guid)).ToList()
                .Where(it => it.Publish <= now)
                .OrderBy(it => it.Publish)
                .ToList();
        }
    }
}
