/*
 * Manages the current user's profile: a picture stored as a Resource and a short description
 * stored in PersonalDetails. Both are found by the principal's name. The picture's path is built
 * from USER_PICTURE_PATH and that name, so HasPicture, GetPicture and SaveOrUpdateUserPicture all
 * run the same owner-and-path query. Each call queries the repository again and keeps no state of
 * its own.
 */
using System.Linq;
using System.Web;
using Universum.Infrastructure.Configuration;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries.Resource;
using Universum.Infrastructure.Persistence.Queries.User;
using Universum.Model.Domain;
using Universum.Model.Services.Personals;
using System.Security.Principal;
using System;
using System.IO;

namespace Universum.Model.Services.Personals
{

    public class PersonalServiceImpl : IPersonalService
    {

        /// <summary>
        /// Returned by GetUserDescription when the user has no PersonalDetails record.
        /// </summary>
        private const string SUPPLY_A_DESCRIPTION = "Enter your description";

        /* Service Dependencies */
        private IRepository _Repository;
        private IPrincipal _Principal;

        public PersonalServiceImpl(IPrincipal principal, IRepository repository)
        {
            this._Repository = repository;
            this._Principal = principal;
        }

        public bool HasPicture
        {
            get
            {
                // True when a Resource exists at the user's photo path.
                return null != _Repository.Query<Resource>(
                    new ResourceByOwnerAndPath(_Principal.Identity.Name, get_path_for_user_photo())
                    ).FirstOrDefault();
            }
        }

        private string get_path_for_user_photo()
        {
            // For a base path P and user "ann", this gives P combined with "ann" by Path.Combine;
            // each user has exactly one picture path.
            return Path.Combine(ConstantIdentifiers.USER_PICTURE_PATH, _Principal.Identity.Name);
        }

        public Resource GetPicture()
        {
            return _Repository.Query<Resource>(
                    new ResourceByOwnerAndPath(_Principal.Identity.Name, get_path_for_user_photo())
                    ).FirstOrDefault();
        }

        /// <summary>
        /// The resource takes the length, type and file name of the uploaded file, whether it is
        /// new or replaces an earlier picture.
        /// </summary>
        public Resource SaveOrUpdateUserPicture(HttpPostedFileBase newPicture)
        {
            /*Retrieve previously saved Resource object or create a new one*/
            Resource existingResource = _Repository.Query<Resource>(
                    new ResourceByOwnerAndPath(_Principal.Identity.Name, get_path_for_user_photo())
                    ).FirstOrDefault();

            // A new Resource gets a fresh ID, the owner and the path. An existing one keeps these
            // and has only its metadata replaced.
            if (null == existingResource)
            {
                existingResource = new Domain.Resource()
                {
                    ContentLength = newPicture.ContentLength,
                    ContentType = newPicture.ContentType,
                    FileName = newPicture.FileName,
                    Owner = _Principal.Identity.Name,
                    Path = get_path_for_user_photo(),
                    ID = Guid.NewGuid(),
                };
            }
            else
            {
                existingResource.ContentLength = newPicture.ContentLength;
                existingResource.ContentType = newPicture.ContentType;
                existingResource.FileName = newPicture.FileName;
            }

            // Only the file's length, type and name are recorded here; this method does not read
            // the uploaded content.
            _Repository.SaveOrUpdate<Resource>(existingResource);

            return existingResource;
        }



        public void SaveOrUpdateUserDescription(string description)
        {
            /*Retrieve the PersonalDetails object for the current user*/
            PersonalDetails details = _Repository.Query<PersonalDetails>(
                new PersonalDetailsByUsername(_Principal.Identity.Name))
                .FirstOrDefault();

            // A user with no record gets a new one with a fresh ID, which the save below stores.
            if (null == details)
            {
                details = new PersonalDetails()
                {
                    ID = Guid.NewGuid(),
                    Username = _Principal.Identity.Name
                };
            }

            // The text is trimmed and then capped at 140 characters, so a 150-character input
            // keeps its first 140. A null description throws here.
            description = description.Trim();
            details.Description = description.Length > 140 ? description.Substring(0, 140) : description;

            _Repository.SaveOrUpdate<PersonalDetails>(details);
        }

        public string GetUserDescription()
        {
            PersonalDetails details = _Repository.Query<PersonalDetails>(
               new PersonalDetailsByUsername(_Principal.Identity.Name))
               .FirstOrDefault();

            // A record that exists but has a null Description returns null, not the placeholder.
            if (details == null) return SUPPLY_A_DESCRIPTION;

            return details.Description;
        }
    }
}
