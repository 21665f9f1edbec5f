using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries.Classes;
using Universum.Model.Domain.Classes;

namespace Universum.Model.Services.Classes
{
    /// <summary>
    /// Service for the page groups of a class. Removing a group removes what hangs under it:
    /// its child groups, its lab works (with their submissions) and its page articles.
    /// </summary>
    public class PageGroupServiceImpl : IPageGroupService
    {
        private IRepository _Repository;
        private IPrincipal _Principal;
        private IPageArticleService _PageArticleService;
        private ILabWorkArticleService _LabWorkArticleService;

        public PageGroupServiceImpl(IRepository repository, IPrincipal principal, IPageArticleService pageArticleService, ILabWorkArticleService labWorkArticleService)
        {
            _Repository = repository;
            _Principal = principal;
            _PageArticleService = pageArticleService;
            _LabWorkArticleService = labWorkArticleService;
        }

        /// <summary>
        /// A fresh, unsaved top-level group of the class, owned by the current principal.
        /// </summary>
        public PageGroup CreateNewPageGroup(Guid id)
        {
            return new PageGroup
                       {
                           ID = Guid.NewGuid(),
                           ClassId = id,
                           ParentGroupId = Guid.Empty,
                           Username = _Principal.Identity.Name
                       };
        }

        /// <summary>
        /// Returns null when the class has no uncategorized group.
        /// </summary>
        public PageGroup GetUncategorizedPageGroupByClassId(Guid id)
        {
            return _Repository.Query(new UncategorizedPageGroupByClassId(id)).FirstOrDefault();
        }

        public void SaveOrUpdate(PageGroup pageGroup)
        {
            _Repository.SaveOrUpdate(pageGroup);
        }

        /// <summary>
        /// Every group of the class, whatever its level, in stored order.
        /// </summary>
        public IList<PageGroup> GetPageGroupsByClassId(Guid id)
        {
            return _Repository.Query(new PageGroupByClassId(id)).ToList();
        }

        public PageGroup GetPageGroupById(Guid guid)
        {
            return _Repository.Load<PageGroup>(guid);
        }

        public void Remove(PageGroup entity)
        {
            if (entity.IsNull()) return;
            remove_with_children(entity, new HashSet<Guid>());
        }

        /// <summary>
        /// The visited set stops the walk when a group has been made its own ancestor.
        /// </summary>
        private void remove_with_children(PageGroup entity, HashSet<Guid> visited)
        {
            if (!visited.Add(entity.ID)) return;

            var children = _Repository.Query(new PageGroupsByClassIdAndParentGroupId(entity.ClassId, entity.ID)).ToList();
            foreach (var child in children)
            {
                remove_with_children(child, visited);
            }

            remove_group_and_content(entity);
        }

        /// <summary>
        /// Lab works go first, so their submissions are removed with them; the page articles
        /// that remain go next, then the group.
        /// </summary>
        private void remove_group_and_content(PageGroup entity)
        {
            _LabWorkArticleService.RemoveByPageGroupId(entity.ID);
            _PageArticleService.RemoveByPageGroupId(entity.ID);
            _Repository.Remove(entity);
        }

        public void RemoveByClassId(Guid guid)
        {
            var pageGroups = _Repository.Query(new PageGroupByClassId(guid)).ToList();
            foreach (var pageGroup in pageGroups)
            {
                remove_group_and_content(pageGroup);
            }
        }

        public IQueryable<PageGroup> GetPageGroupsByClassIdAndParentGroupId(Guid classId, Guid pageGroupId)
        {
            return _Repository.Query(new PageGroupsByClassIdAndParentGroupId(classId, pageGroupId));
        }

        /// <summary>
        /// Swaps the group's Order with the sibling after it; the last sibling stays where it is.
        /// </summary>
        public void LevelDown(PageGroup pageGroup)
        {
            move(pageGroup, +1);
        }

        /// <summary>
        /// Swaps the group's Order with the sibling before it; the first sibling stays where it is.
        /// </summary>
        public void LevelUp(PageGroup pageGroup)
        {
            move(pageGroup, -1);
        }

        /// <summary>
        /// Siblings share the class and the parent group. When two of them share an Order they
        /// are first renumbered 0..n-1 in the order they are shown (by Order, ties in stored
        /// order), so the swap always changes what is shown.
        /// </summary>
        private void move(PageGroup pageGroup, int step)
        {
            if (pageGroup.IsNull()) return;

            var siblings = GetPageGroupsByClassIdAndParentGroupId(pageGroup.ClassId, pageGroup.ParentGroupId)
                .ToList()
                .OrderBy(it => it.Order)
                .ToList();

            int index = siblings.FindIndex(it => it.ID == pageGroup.ID);
            if (index < 0) return;

            if (siblings.Select(it => it.Order).Distinct().Count() < siblings.Count)
            {
                for (int i = 0; i < siblings.Count; i++)
                {
                    if (siblings[i].Order != i)
                    {
                        siblings[i].Order = i;
                        _Repository.SaveOrUpdate(siblings[i]);
                    }
                }
            }

            int other = index + step;
            if (other < 0 || other >= siblings.Count) 
            {
                pageGroup.Order = siblings[index].Order;
                return;
            }

            var current = siblings[index];
            var neighbour = siblings[other];

            int order = current.Order;
            current.Order = neighbour.Order;
            neighbour.Order = order;

            _Repository.SaveOrUpdate(current);
            _Repository.SaveOrUpdate(neighbour);

            // The caller's instance may not be the stored one; keep it in step.
            pageGroup.Order = current.Order;
        }
    }
}
