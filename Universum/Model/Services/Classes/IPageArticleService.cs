/*
 * Contract for page articles grouped by page group: creating, saving, loading by slug or id,
 * listing all or only published articles of a group, and removing one or all of a group's.
 */
using System;
using System.Collections.Generic;
using Universum.Infrastructure.Persistence;
using Universum.Model.Domain.Classes;

namespace Universum.Model.Services.Classes
{
    public interface IPageArticleService
    {
        IList<PageArticle> GetArticlesByPageGroupId(Guid guid);

        PageArticle CreateNew();

        void SaveOrUpdate(PageArticle newArticle);

        PageArticle GetArticleBySlug(string slug);

        PageArticle GetArticleById(Guid guid);

        void Remove(PageArticle entity);
        void RemoveByPageGroupId(Guid guid);

        IList<PageArticle> GetPublishedArticlesByPageGroupId(Guid guid);
    }
}
