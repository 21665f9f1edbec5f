/*
 * Contract for page groups of a class, which can sit under a parent group: creating, saving,
 * loading one or a class's groups, getting the class's uncategorized group, removing one or all of
 * a class's, and moving a group a level up or down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Universum.Model.Domain.Classes;

namespace Universum.Model.Services.Classes
{
    public interface IPageGroupService
    {
        PageGroup CreateNewPageGroup(Guid id);

        PageGroup GetUncategorizedPageGroupByClassId(Guid id);

        void SaveOrUpdate(PageGroup pageGroup);

        IList<PageGroup> GetPageGroupsByClassId(Guid id);

        PageGroup GetPageGroupById(Guid guid);

        void Remove(PageGroup entity);

        void RemoveByClassId(Guid guid);

        IQueryable<PageGroup> GetPageGroupsByClassIdAndParentGroupId(Guid classId, Guid pageGroupId);

        void LevelDown(PageGroup pageGroup);
        void LevelUp(PageGroup pageGroup);
    }
}
