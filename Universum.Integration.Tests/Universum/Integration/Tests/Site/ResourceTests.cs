/*
 * Drives the personal file storage through ResourceController as different users, over real
 * folders under the site's resources path. Folders are created, files are uploaded as mocked
 * posted files, then listed by content type, shown, downloaded and deleted. Uploads are refused
 * when the type, the form or the target folder is not acceptable. Folder names are made
 * address-safe, so "Course notes!" becomes "Course-notes" and "week 1" becomes "week-1".
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using StructureMap;
using Universum.Controllers;
using Universum.Infrastructure.Configuration;
using Universum.Model.Domain;
using Universum.Model.Services;
using Universum.Views.Resource;

namespace Universum.Integration.Tests.Site {

    [TestClass]
    public class ResourceTests : With_site_context {

        /// <summary>
        /// Arbitrary file contents, compared after a round trip through the site.
        /// </summary>
        private static readonly byte[] pdf = { 37, 80, 68, 70, 1, 2, 3 };
        private static readonly byte[] gif = { 71, 73, 70, 56, 57, 97, 9 };

        private static ResourceViewModel model_of(ActionResult result) {
            return (ResourceViewModel)((ViewResult)result).ViewData.Model;
        }

        private static ResourceViewModel folder_of(string username, string path) {
            return model_of(controller_for<ResourceController>(username).Index(path));
        }

        private static byte[] read(Stream stream) {
            // Disposes the given stream after copying, so download streams and the service's
            // content stream are closed.
            using (stream)
            using (var copy = new MemoryStream()) {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }

        /// <summary>
        /// A refusal re-renders the CreateFile view, and the model state must then hold exactly one
        /// error, with the given message.
        /// </summary>
        private static void should_refuse_with(ResourceController controller, ActionResult result, string message) {
            result.should_be_of_type<ViewResult>();
            ((ViewResult)result).ViewName.should_be_equal_to("CreateFile");
            controller.ModelState.Values.SelectMany(it => it.Errors).Single().ErrorMessage.should_be_equal_to(message);
        }

        [TestMethod]
        public void a_user_makes_a_folder_uploads_lists_browses_shows_downloads_and_deletes_files_and_folder() {
            var name = new_username();
            // An empty path means the user's top folder.
            controller_for<ResourceController>(name).CreateFolder("Course notes!", "").should_be_of_type<RedirectToRouteResult>();
            CollectionAssert.AreEqual(new[] { "Course-notes" }, folder_of(name, "").Directories.ToList());

            controller_for<ResourceController>(name).CreateFile(upload("notes.pdf", "application/pdf", pdf), "Course-notes").should_be_of_type<RedirectToRouteResult>();
            controller_for<ResourceController>(name).CreateFile(upload("dot.gif", "image/gif", gif), "Course-notes").should_be_of_type<RedirectToRouteResult>();

            var folder = folder_of(name, "Course-notes");
            // The folder model groups its files by content type, one key per type.
            CollectionAssert.AreEquivalent(new[] { "application/pdf", "image/gif" }, folder.FileTypes.Keys.ToList());
            var pdfId = folder.FileTypes["application/pdf"].Single().Id;
            var gifId = folder.FileTypes["image/gif"].Single().Id;
            var images = model_of(controller_for<ResourceController>(name).Browse("Course-notes"));
            // Browse of the same folder lists only the gif, not the pdf.
            CollectionAssert.AreEqual(new[] { gifId }, images.FileTypes.Values.SelectMany(it => it).Select(it => it.Id).ToList());

            // ShowFile returns the bytes in the result, while DownloadFile returns a stream named
            // after the uploaded file.
            CollectionAssert.AreEqual(gif, ((FileContentResult)controller_for<ResourceController>(name).ShowFile(gifId)).FileContents);
            var download = (FileStreamResult)controller_for<ResourceController>(name).DownloadFile(pdfId);
            download.FileDownloadName.should_be_equal_to("notes.pdf");
            CollectionAssert.AreEqual(pdf, read(download.FileStream));
            var details = (Resource)((ViewResult)controller_for<ResourceController>(name).Details(pdfId)).ViewData.Model;
            // The stored path runs from the user name through the folder to the file name.
            details.Path.should_be_equal_to(Path.Combine(name, "Course-notes", "notes.pdf"));
            // The resource service finds the stored file under the resources folder.
            CollectionAssert.AreEqual(pdf, read(ObjectFactory.GetInstance<IResourceService>().FindById(new Guid(pdfId)).Content));

            // DeleteFile takes the folder and the file's ID.
            controller_for<ResourceController>(name).DeleteFile("Course-notes", pdfId);
            controller_for<ResourceController>(name).DeleteFile("Course-notes", gifId);
            folder_of(name, "Course-notes").FileTypes.Count.should_be_equal_to(0);
            controller_for<ResourceController>(name).DeleteFolder("Course-notes");
            folder_of(name, "").Directories.Count.should_be_equal_to(0);
        }

        [TestMethod]
        public void a_file_uploaded_into_a_folder_inside_a_folder_is_listed_at_the_path_its_address_carries() {
            var name = new_username();
            controller_for<ResourceController>(name).CreateFolder("Lecture Notes", "");
            controller_for<ResourceController>(name).CreateFolder("week 1", "Lecture-Notes");
            controller_for<ResourceController>(name).CreateFile(upload("dot.gif", "image/gif", gif), "Lecture-Notes/week-1").should_be_of_type<RedirectToRouteResult>();

            var routes = new RouteCollection();
            // The site's own routes parse an address, so the path value is what a real request to
            // that address would carry.
            RoutesConfiguration.InitializeRoutes(routes);
            var request = new Mock<HttpContextBase>();
            // Route matching reads only the app-relative path, so that is all the mocked request
            // sets up.
            request.SetupGet(it => it.Request.AppRelativeCurrentExecutionFilePath).Returns("~/" + name + "/Resource/Index/Lecture-Notes/week-1");
            var path = (string)routes.GetRouteData(request.Object).Values["path"];
            // The routed path "Lecture-Notes/week-1" reaches the file uploaded two folders down.
            folder_of(name, path).FileTypes["image/gif"].Single().FileName.should_be_equal_to("dot.gif");
        }

        [TestMethod]
        public void only_accepted_types_and_archive_extensions_are_stored() {
            var name = new_username(true);
            var resources = controller_for<ResourceController>(name);
            // An .exe sent as application/octet-stream is refused.
            should_refuse_with(resources, resources.CreateFile(upload("tool.exe", "application/octet-stream", pdf), ""),
                "The file you were trying to upload is not of an accepted type");

            controller_for<ResourceController>(name).CreateFile(upload("read.me", "text/plain", pdf), "").should_be_of_type<RedirectToRouteResult>();
            // No content type is given; the listing below expects the .rar file under
            // "application/rar", so an accepted extension alone is enough.
            controller_for<ResourceController>(name).CreateFile(upload("pack.rar", null, pdf), "").should_be_of_type<RedirectToRouteResult>();

            var files = folder_of(name, "").FileTypes;
            CollectionAssert.AreEquivalent(new[] { "text/plain", "application/rar" }, files.Keys.ToList());
            files["application/rar"].Single().FileName.should_be_equal_to("pack.rar");
        }

        [TestMethod]
        public void a_form_without_a_file_is_refused_with_its_message_and_one_without_a_folder_stores_at_the_top() {
            var name = new_username();
            var resources = controller_for<ResourceController>(name);
            // A null file is refused before any folder is touched.
            should_refuse_with(resources, resources.CreateFile(null, ""), "You have to specify a resource");

            // A null folder stores the file at the top, the same as an empty one.
            controller_for<ResourceController>(name).CreateFile(upload("dot.gif", "image/gif", gif), null).should_be_of_type<RedirectToRouteResult>();
            folder_of(name, "").FileTypes["image/gif"].Single().FileName.should_be_equal_to("dot.gif");
        }

        [TestMethod]
        public void a_user_reaches_only_his_own_folder() {
            var name = new_username();
            var other = new_username(true);
            controller_for<ResourceController>(other).CreateFile(upload("dot.gif", "image/gif", gif), "").should_be_of_type<RedirectToRouteResult>();
            // The other user's upload does not appear in this user's top folder.
            folder_of(name, "").FileTypes.Count.should_be_equal_to(0);

            var resources = controller_for<ResourceController>(name);
            should_refuse_with(resources, resources.CreateFile(upload("notes.pdf", "application/pdf", pdf), "../" + other),
                "The folder you were trying to upload to is not valid");
            // Creating a folder outside one's own comes back as a view, not a redirect.
            controller_for<ResourceController>(name).CreateFolder("x", "../" + other).should_be_of_type<ViewResult>();
            Assert.ThrowsException<UnauthorizedAccessException>(() => folder_of(name, "../" + other));
            // Deleting the other user's file by its ID, from this user's controller.
            controller_for<ResourceController>(name).DeleteFile("", folder_of(other, "").FileTypes["image/gif"].Single().Id);

            var theirs = Path.Combine(ConstantIdentifiers.RESOURCES_PATH, other);
            // The other user's folder still holds only the gif, so neither the delete nor the
            // folder creation reached it.
            CollectionAssert.AreEqual(new[] { "dot.gif" }, Directory.GetFileSystemEntries(theirs).Select(Path.GetFileName).ToList());
        }
    }
}
