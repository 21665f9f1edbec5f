/*
 * Serves a signed-in user's resource area: listing folders and stored files, uploading,
 * downloading, showing and deleting files, and creating or removing folders. Listings ask
 * FileService for the directories and file paths under a path, then load the matching Resource
 * records from Repository and group them by content type for the view. Uploads are validated,
 * recorded in Repository and then written to disk under a path rooted at the current username.
 * Downloads and display look a Resource up by its Guid and stream the file at its stored path.
 * Every rendered model gets its path, username and folder flag from one shared helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using Universum.Infrastructure.Configuration;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries;
using Universum.Infrastructure.Utils.Extensions;
using Universum.Model.Domain;
using Universum.Model.Services;
using Universum.Views.Resource;
using Universum.Infrastructure.Utils;
using StructureMap;

namespace Universum.Controllers
{
    /// <summary>
    /// Only users in the teacher-or-student role constant can reach any action here.
    /// </summary>
    [Authorize(Roles = ConstantIdentifiers.ROLE_OF_TEACHER_OR_STUDENT)]
    public class ResourceController : UniversumController
    {
        private IFileService FileService { get; set; }
        private IFriendlyUrlService SlugService { get; set; }
        private IRepository Repository { get; set; }

        /// <summary>
        /// The principal is passed to the base controller, and the repository, file and slug
        /// services are kept for the actions below.
        /// </summary>
        public ResourceController(IRepository repository, IPrincipal user, IFileService fileService, IFriendlyUrlService slugService, IPathConfigurationService configurationService)
            : base(user)
        {
            Repository = repository;
            FileService = fileService;
            SlugService = slugService;
        }

        /// <summary>
        /// Image-only variant of Index: it lists the same folders and files but keeps only
        /// resources whose content type counts as an image, and marks none of them as presentable.
        /// </summary>
        public ActionResult Browse(string path)
        {
            ResourceViewModel model = new ResourceViewModel();
            provide_model_with_default_information(path, model);
            model.Directories = FileService.GetAllDirectoriesFor(path);
            model.FileTypes = new Dictionary<string, IList<FileTypeViewModel>>();
            IList<String> filePaths = FileService.GetAllFilesFor(path);
            // The listing is built from the Resource records found for these paths, so a file on
            // disk with no matching record is not shown.
            List<Resource> resources = Repository.Query<Resource>(new ResourcesByPaths(filePaths)).ToList();
            foreach (Resource resource in resources)
            {
                if (ContentTypeRepresentationService.IsImageContent(resource.ContentType).IsFalse())
                {
                    continue;
                }
                // The first resource of a content type creates that key's list and later ones
                // append to it, so two PNGs and one PDF give two keys holding 2 and 1 entries.
                if (model.FileTypes.Keys.Contains(resource.ContentType).IsFalse())
                {
                    model.FileTypes.Add(resource.ContentType, new List<FileTypeViewModel>());
                }
                // IsImage is a plain substring test for "image" in the content type, separate from
                // the service check above.
                model.FileTypes[resource.ContentType].Add(new FileTypeViewModel() { FileName = resource.FileName, Id = resource.ID.ToString(), IsImage = resource.ContentType.Contains("image"), IsContentPresentationPossible = false });

            }
            this.ViewData.Model = model;
            return View();
        }

        /// <summary>
        /// Lists every resource under path grouped by content type, asking
        /// ContentTypeRepresentationService whether each one can be presented inline.
        /// </summary>
        public ActionResult Index(string path)
        {
            ResourceViewModel model = new ResourceViewModel();
            provide_model_with_default_information(path, model);
            model.Directories = FileService.GetAllDirectoriesFor(path);
            model.FileTypes = new Dictionary<string, IList<FileTypeViewModel>>();
            IList<String> filePaths = FileService.GetAllFilesFor(path);
            List<Resource> resources = Repository.Query<Resource>(new ResourcesByPaths(filePaths)).ToList();
            foreach (Resource resource in resources)
            {
                if (model.FileTypes.Keys.Contains(resource.ContentType).IsFalse())
                {
                    model.FileTypes.Add(resource.ContentType, new List<FileTypeViewModel>());
                }
                model.FileTypes[resource.ContentType].Add(new FileTypeViewModel() { FileName = resource.FileName, Id = resource.ID.ToString(), IsImage = resource.ContentType.Contains("image"), IsContentPresentationPossible = ContentTypeRepresentationService.IsPresentableContent(resource.ContentType) });
                
            }
            this.ViewData.Model = model;
            return View();
        }

        /// <summary>
        /// Shared by every view-rendering action so each model carries the requested path and the
        /// current username, with IsInsideFolder set from whether path is null or empty.
        /// </summary>
        private void provide_model_with_default_information(string path, ResourceViewModel resourceViewModel)
        {
            resourceViewModel.IsInsideFolder = path.IsNullOrEmpty();
            resourceViewModel.UserPath = path;
            resourceViewModel.Username = CurrentUsername;
        }

        /// <summary>
        /// Renders the upload form for the given folder.
        /// </summary>
        public ActionResult CreateFile(string path)
        {
            ResourceViewModel resourceViewModel = new ResourceViewModel();
            provide_model_with_default_information(path, resourceViewModel);
            this.ViewData.Model = resourceViewModel;
            return View();
        }

        /// <summary>
        /// Handles an upload. It rejects a missing file or an unaccepted type, builds a Resource
        /// with a new Guid, and checks that its path stays inside the user's folder. It then saves
        /// the record, writes the bytes and redirects to the folder listing.
        /// </summary>
        [System.Web.Mvc.AcceptVerbs(HttpVerbs.Post)]
        public ActionResult CreateFile(HttpPostedFileBase resourceFile, string toFolder)
        {
            // A file passes when its reported content type is in accepted_file_types or its name
            // ends in .zip, .rar or .7zip, so a .rar whose reported type is not in the list still
            // passes on the name test.
            if (resourceFile.IsNull())
            {
                // The error is keyed by the member name MemberUtil derives from InputStream, not
                // by a literal field name.
                ModelState.AddModelError(MemberUtil<HttpPostedFileBase>.MemberName(m => m.InputStream), "You have to specify a resource");
                provide_model_on_error(toFolder);
                return View("CreateFile");
            }
            else if (ConstantIdentifiers.accepted_file_types.Contains(resourceFile.ContentType).IsFalse() && ((Func<string, bool>)
                (it => it.EndsWith(".zip") ||
                        it.EndsWith(".rar") ||
                        it.EndsWith(".7zip")
                )).Invoke(resourceFile.FileName).IsFalse())
            {
                ModelState.AddModelError("ContentType", "The file you were trying to upload is not of an accepted type");
                provide_model_on_error(toFolder);
                return View("CreateFile");
            }

            try
            {
                  // Maps an archive extension to its content type constant and gives null for any
                  // other name; it is consulted only when the upload reports no content type.
                  Func<string, string> contentTypeFrom = it => {
                            if (it.EndsWith(".zip")) return ConstantIdentifiers.FILETYPE_APPLICATION_ZIP;
                            if (it.EndsWith(".rar")) return ConstantIdentifiers.FILETYPE_APPLICATION_RAR;
                            if (it.EndsWith(".7zip")) return ConstantIdentifiers.FILETYPE_APPLICATION_7ZIP;
                            return null;
                    };

                Resource resource = new Resource();
                resource.ContentType = resourceFile.ContentType ?? contentTypeFrom.Invoke(resourceFile.FileName);
                resource.ID = System.Guid.NewGuid();
                resource.Owner = User.Identity.Name;
                // Path.GetFileName drops any directory part of the client's file name, so user
                // alice uploading C:\tmp\a.png to docs gets alice\docs\a.png; a null folder places
                // the file directly under the user's root.
                resource.Path = Path.Combine(CurrentUsername, Path.Combine(toFolder ?? "", Path.GetFileName(resourceFile.FileName)));
                resource.FileName = resourceFile.FileName;
                resource.ContentLength = resourceFile.ContentLength;
                // Both checks run before anything is saved or written, so a rejected upload leaves
                // neither a record nor a file; their messages reach the form through the catch
                // below.
                if (resource.ContentType.IsNullOrEmpty()) throw new ApplicationException("No content type found");
                if (is_inside_folder(CurrentUsername, resource.Path).IsFalse()) throw new ApplicationException("The folder you were trying to upload to is not valid");
                // The record is saved before the bytes are written; an exception from the write is
                // caught below and shown as a form error.
                Repository.SaveOrUpdate(resource);
                FileService.WriteToDiskFrom(resourceFile, resource.Path);
                return this.RedirectToAction<ResourceController>(view => view.Index(toFolder));
            }
            catch (Exception e)
            {
                ModelState.AddModelError("ContentType", e.Message);
                provide_model_on_error(toFolder);
                return View("CreateFile");
            }
        }

        /// <summary>
        /// Resolves both strings against the process's current directory, which also collapses ..
        /// segments, then does a case-insensitive prefix test on folder plus one separator. With
        /// folder alice, alice\docs\a.png passes and alice\..\bob\a.png fails. The required
        /// separator makes alice2\a.png fail as well.
        /// </summary>
        private static bool is_inside_folder(string folder, string path)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds a fresh model for re-rendering the upload form after any error, flagging the
        /// content type as not accepted whatever the error was.
        /// </summary>
        private void provide_model_on_error(string toFolder)
        {
            ResourceViewModel resourceViewModel = new ResourceViewModel();
            provide_model_with_default_information(toFolder, resourceViewModel);
            resourceViewModel.IsAcceptedContentType = false;
            this.ViewData.Model = resourceViewModel;
        }

        /// <summary>
        /// Streams the stored file back as a download named after the original upload; the Guid
        /// constructor throws on a malformed id.
        /// </summary>
        [System.Web.Mvc.AcceptVerbs(HttpVerbs.Post)]
        public ActionResult DownloadFile(string resourceId)
        {
            Guid id = new Guid(resourceId);
            Resource resource = Repository.Load<Resource>(id);
            Stream resourceFileStream = FileService.GetStreamFor(resource.Path);
            FileStreamResult result = new FileStreamResult(resourceFileStream, resource.ContentType);
            result.FileDownloadName = resource.FileName;
            return result;
        }

        //
        // GET: /Resource/Details/5

        public ActionResult Details(string id)
        {
            // Loads one Resource by its Guid and hands the entity itself to the view as the model.
            Guid guid = new Guid(id);
            Resource resource = Repository.Load<Resource>(guid);
            this.ViewData.Model = resource;
            return View();
        }

        /// <summary>
        /// Shows the new-folder form with an empty path.
        /// </summary>
        public ActionResult CreateFolder()
        {
            ResourceViewModel resourceModel = new ResourceViewModel();
            provide_model_with_default_information("", resourceModel);
            this.ViewData.Model = resourceModel;
            return View();
        }

        /// <summary>
        /// Turns the requested name into a slug, creates that directory under path and returns to
        /// its listing. Any exception is shown against the newFolderName field, and the form is
        /// re-rendered with the same path.
        /// </summary>
        [System.Web.Mvc.AcceptVerbs(HttpVerbs.Post)]
        public ActionResult CreateFolder(string newFolderName, string path)
        {
            try
            {
                newFolderName = SlugService.CreateSlugFrom(newFolderName);
                FileService.WriteDirectory(newFolderName, path);
                return this.RedirectToAction<ResourceController>(invokeAction => invokeAction.Index(path));
            }
            catch (Exception e)
            {
                ModelState.AddModelError("newFolderName", e.Message);
                ResourceViewModel resourceModel = new ResourceViewModel();
                provide_model_with_default_information(path, resourceModel);
                this.ViewData.Model = resourceModel;
                return View();
            }
        }

        /// <summary>
        /// Removes the folder at path and returns to the top-level listing.
        /// </summary>
        [System.Web.Mvc.AcceptVerbs(HttpVerbs.Post)]
        public ActionResult DeleteFolder(string path)
        {
            FileService.DeleteFolder(path);
            return this.RedirectToAction<ResourceController>(to => to.Index(""));
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult DeleteFile(string folderPath, string id)
        {
            
            Guid resourceId = new Guid(id);
            Resource resource = Repository.Load<Resource>(resourceId);
            // Only the owner's file is removed, deleting the disk file first and then the record;
            // a missing or foreign resource falls through to the redirect with no error.
            if (resource != null && resource.Owner == User.Identity.Name)
            {
                FileService.DeleteFile(resource.Path);
                Repository.Remove(resource);
            }
            
            return this.RedirectToAction<ResourceController>(to => to.Index(folderPath));
        }

        /// <summary>
        /// Returns the stored bytes inline with their content type, or an embedded not-found PNG
        /// when no Resource matches the id.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult ShowFile(string resourceId)
        {
            Guid id = new Guid(resourceId);
            Resource resource = Repository.Load<Resource>(id);
            String contentType = "";
            Stream resourceStream;
            if (resource != null)
            {
                resourceStream = FileService.GetStreamFor(resource.Path);
                contentType = resource.ContentType;
            }
            else
            {
                resourceStream = typeof(ResourceController).Assembly.GetManifestResourceStream("Universum.Content.images.not-found.png");
                contentType = ConstantIdentifiers.FILETYPE_IMAGE_PNG;
            }
            byte[] resourceData;
            // Reads the whole stream into memory in one call; disposing the reader also closes the
            // stream.
            using (BinaryReader reader = new BinaryReader(resourceStream))
            {
                resourceData = reader.ReadBytes((int)resourceStream.Length);
            }
            return new FileContentResult(resourceData, contentType);
        }
    }
}
