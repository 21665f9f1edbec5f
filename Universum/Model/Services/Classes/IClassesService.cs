/*
 * Contract for classes: listing all or a user's, creating, saving, loading by Guid or slug, and
 * removing.
 */
using System;
using System.Collections.Generic;
using Universum.Model.Domain.Classes;

namespace Universum.Model.Services.Classes
{
    public interface IClassesService
    {
        IList<Class> GetClassesForUser(string username);

        Class CreateNewClass();

        void SaveOrUpdateClass(Class @class);

        Class GetClassById(Guid id);

        void Remove(Class model);

        IList<Class> GetAllClasses();
        Class GetClassBySlug(string id);
    }
}
