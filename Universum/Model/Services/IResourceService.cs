/*
 * Saves resources and finds one with its content stream.
 */
using System;
using Universum.Model.Domain;

namespace Universum.Model.Services
{
    public interface IResourceService
    {
        void Save(Resource resource);
        ResourceStreamContentDecorator FindById(Guid resourceId);
    }
}
