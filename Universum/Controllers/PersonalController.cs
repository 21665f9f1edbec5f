/*
 * Lets a signed-in user replace their picture and description, and fetch their current picture.
 * For an upload, the personal service first records a Resource, and the file service then writes
 * the upload to that resource's Path, so the two calls must run in that order.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Mvc;
using System.Security.Principal;

using Universum.Infrastructure.Persistence;
using Universum.Model.Domain;
using Universum.Model.Services;
using Universum.Model.Services.Personals;

namespace Universum.Controllers
{
	[Authorize]
    public class PersonalController : UniversumController
    {
		IRepository _Repository;
		IFileService _FileService;
		IPersonalService _PersonalService;

		public PersonalController(IPrincipal principal, IRepository repository, IFileService fileService, IPersonalService personalService) : base(principal)
		{
			_FileService = fileService;
			_Repository = repository;
			_PersonalService = personalService;
		}

		[AcceptVerbs(HttpVerbs.Post)]
		public ActionResult UpdatePicture(HttpPostedFileBase newPicture)
		{
			Resource resource = _PersonalService.SaveOrUpdateUserPicture(newPicture);
			_FileService.WriteToDiskFrom(newPicture, resource.Path);

			return RedirectToAction("Index", "Home");
		}

		public ActionResult UserPicture()
		{
			// Without a stored picture an empty response is returned. Otherwise the file at the
			// resource's path is streamed with the stored content type.
			if (_PersonalService.HasPicture.IsFalse())
				return new EmptyResult(); 
           
			else
			{
				Resource resource = _PersonalService.GetPicture();
				return new FileStreamResult(_FileService.GetStreamFor(resource.Path), resource.ContentType);   
			}
		}	

		[AcceptVerbs(HttpVerbs.Post)]
		public ActionResult UpdateDescription(string description)
		{
			_PersonalService.SaveOrUpdateUserDescription(description);
			return RedirectToAction("Index", "Home");
		}
    }
}
