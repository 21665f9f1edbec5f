/*
 * Declares profile operations on a picture, held as a Resource, and a text description; no member
 * takes a user argument.
 */
using System.Web;
using Universum.Model.Domain;

namespace Universum.Model.Services.Personals
{
    public interface IPersonalService
    {
        bool HasPicture { get; }

        Resource GetPicture();
        Resource SaveOrUpdateUserPicture(HttpPostedFileBase newPicture);
        void SaveOrUpdateUserDescription(string description);
        string GetUserDescription();
    }
}
