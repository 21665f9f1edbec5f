/*
 * Contract for lab work articles within a page group: creating, saving, loading by id or slug,
 * listing a group's articles, and removing one or a group's.
 */
using System;
using System.Collections.Generic;
using Universum.Model.Domain.Classes;

namespace Universum.Model.Services.Classes
{
    public interface ILabWorkArticleService
    {
        LabWorkArticle CreateNewPageWork();

        void SaveOrUpdate(LabWorkArticle labWork);

        IList<LabWorkArticle> GetLabWorkByPageGroupId(Guid guid);

        LabWorkArticle GetLabWorkBySlug(string id);

        LabWorkArticle GetLabWorkArticleById(Guid guid);

        void Remove(LabWorkArticle entity);
        void RemoveByPageGroupId(Guid pageGroupId);
    }
}
