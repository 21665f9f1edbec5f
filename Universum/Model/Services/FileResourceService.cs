/*
 * Looks up stored resources and pairs each found record with a read stream from the file service.
 * The repository and the disk are kept in step by discarding any record whose file is gone.
 */
#region

using System;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries;
using Universum.Model.Domain;

#endregion

namespace Universum.Model.Services
{
    public class FileResourceService : IResourceService
    {
        #region Constructors

        public FileResourceService(IRepository repository, IFileService fileService)
        {
            _repository = repository;
            _fileService = fileService;
        }

        #endregion

        #region Fields

        private IRepository _repository;
        private IFileService _fileService;

        #endregion

        #region Implementation of IResourceService

        public string GetRepresentationForContentType(string contentType)
        {
            // Returns an empty string for any content type.
            return "";
        }

        public void Save(Resource resource)
        {
            _repository.SaveOrUpdate(resource);
        }

        public ResourceStreamContentDecorator FindById(Guid resourceId)
        {
            var item = _repository.Load<Resource>(resourceId);
            if (item.IsNotNull())
            {
                // A record whose file has vanished is deleted from the repository, so later
                // lookups for that ID find nothing either.
                if (_fileService.FileExists(item.Path).IsFalse())
                {
                    _repository.Remove(item);
                    return null;
                }

                return new ResourceStreamContentDecorator(item, _fileService.GetStreamFor(item.Path));
            }

            return null;
        }

        #endregion
    }
}
