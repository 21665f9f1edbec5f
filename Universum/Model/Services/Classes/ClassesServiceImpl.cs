using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Text;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries.Classes;
using Universum.Infrastructure.Persistence.Queries.MyClasses;
using Universum.Model.Domain.Classes;
using Universum.Model.Domain.MyClasses;

namespace Universum.Model.Services.Classes
{
    /// <summary>
    /// Service for a teacher's classes. A saved class gets a slug once, when it has none, so its
    /// links survive a rename, and its "Uncategorized" page group when it has none.
    /// </summary>
    public class ClassesServiceImpl : IClassesService
    {
        private const string UNCATEGORIZED_PAGE_GROUP_NAME = "Uncategorized";

        private IRepository _Repository;
        private IPrincipal _Principal;
        private IFriendlyUrlService _FriendlyUrlService;
        private IPageGroupService _PageGroupService;

        public ClassesServiceImpl(IRepository repository, IPrincipal principal, IFriendlyUrlService friendlyUrlService, IPageGroupService pageGroupService)
        {
            _Repository = repository;
            _Principal = principal;
            _FriendlyUrlService = friendlyUrlService;
            _PageGroupService = pageGroupService;
        }

        /// <summary>
        /// The classes owned by the given username, by name.
        /// </summary>
        public IList<Class> GetClassesForUser(string username)
        {
            return _Repository.Query(new ClassByUsername(username)).ToList().OrderBy(it => it.Name).ToList();
        }

        /// <summary>
        /// A fresh, unsaved class owned by the current principal.
        /// </summary>
        public Class CreateNewClass()
        {
            return new Class
                       {
                           ID = Guid.NewGuid(),
                           Owner = _Principal.Identity.Name
                       };
        }

        public void SaveOrUpdateClass(Class @class)
        {
            if (@class.Slug.IsNullOrEmpty())
            {
                // The slug starts with a number taken from the ID, so two classes with the same
                // name still get different slugs.
                var slugSource = new StringBuilder(@class.ID.ToInt().ToString()).Append('-').Append(@class.Name);
                @class.Slug = _FriendlyUrlService.CreateSlugFrom(slugSource.ToString());
            }

            _Repository.SaveOrUpdate(@class);

            if (_PageGroupService.GetUncategorizedPageGroupByClassId(@class.ID).IsNull())
            {
                var uncategorized = _PageGroupService.CreateNewPageGroup(@class.ID);
                uncategorized.Name = UNCATEGORIZED_PAGE_GROUP_NAME;
                if (!@class.Owner.IsNullOrEmpty()) uncategorized.Username = @class.Owner;
                _PageGroupService.SaveOrUpdate(uncategorized);
            }
        }

        public Class GetClassById(Guid id)
        {
            return _Repository.Load<Class>(id);
        }

        /// <summary>
        /// Removes the page groups of the class (and with them their articles, lab works and
        /// submissions) and the students' sign-ups before the class itself.
        /// </summary>
        public void Remove(Class model)
        {
            if (model.IsNull()) return;

            _PageGroupService.RemoveByClassId(model.ID);

            var signups = _Repository.Query(new SignupByClassId(model.ID)).ToList();
            foreach (var signup in signups)
            {
                _Repository.Remove(signup);
            }

            _Repository.Remove(model);
        }

        public IList<Class> GetAllClasses()
        {
            return _Repository.Query<Class>().ToList().OrderBy(it => it.Name).ToList();
        }

        /// <summary>
        /// Returns null when no class has this slug.
        /// </summary>
        public Class GetClassBySlug(string id)
        {
            return _Repository.Query(new ClassBySlug(id)).FirstOrDefault();
        }
    }
}
