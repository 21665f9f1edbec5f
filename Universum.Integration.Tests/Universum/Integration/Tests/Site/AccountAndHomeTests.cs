/*
 * Drives AccountController, PersonalController and HomeController for generated users, then reads
 * the outcome back through services taken from the container. A redirect result marks an accepted
 * request, and a ViewResult with invalid ModelState marks a refused one. The tests cover the
 * password lifecycle and the refusal of a repeated user name. They also check that a picture and a
 * description come back as stored, and that a second picture replaces the first one's content
 * type.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using StructureMap;
using Universum.Controllers;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries;
using Universum.Model.Services.Personals;

namespace Universum.Integration.Tests.Site {

    [TestClass]
    public class AccountAndHomeTests : With_site_context {

        [TestMethod]
        public void a_user_registers_logs_on_changes_the_password_and_logs_on_with_the_new_one_only() {
            var name = new_username();
            var account = controller_for<AccountController>(name);

            account.Register(name, name + "@uni.ro", "first", "first").should_be_of_type<RedirectToRouteResult>();
            // The stored Password must not contain the typed password, so keeping it as plain text
            // fails here.
            ObjectFactory.GetInstance<IRepository>().Query(new UserWithUsername(name)).Single().Password.Contains("first").should_be_equal_to(false);
            account.LogOn(name, "first", false, null).should_be_of_type<RedirectToRouteResult>();
            account.ChangePassword("first", "second", "second").should_be_of_type<RedirectToRouteResult>();

            // The old password is tried on a controller obtained again after the change, and the
            // new one on a third, so neither attempt runs on the controller that made the change.
            account = controller_for<AccountController>(name);
            account.LogOn(name, "first", false, null).should_be_of_type<ViewResult>();
            account.ModelState.IsValid.should_be_equal_to(false);
            controller_for<AccountController>(name).LogOn(name, "second", false, null).should_be_of_type<RedirectToRouteResult>();
        }

        [TestMethod]
        public void a_second_registration_of_a_name_is_refused() {
            var name = new_username();
            controller_for<AccountController>(name).Register(name, name + "@uni.ro", "pw", "pw");

            var again = controller_for<AccountController>(name);
            // The second e-mail address differs from the first, so the refusal can come only from
            // the repeated name.
            again.Register(name, "other" + name + "@uni.ro", "pw", "pw").should_be_of_type<ViewResult>();
            again.ModelState.IsValid.should_be_equal_to(false);
        }

        [TestMethod]
        public void the_home_page_shows_the_uploaded_picture_and_the_new_description() {
            var name = new_username(true);
            var bytes = new byte[] { 137, 80, 78, 71, 1, 2, 3 };

            controller_for<PersonalController>(name).UpdatePicture(upload("me.png", "image/png", bytes));
            // The spaces around the text are deliberate: the description read back at the end must
            // be trimmed.
            controller_for<PersonalController>(name).UpdateDescription("  I study informatics ");

            controller_for<HomeController>(name).Index().should_be_of_type<ViewResult>();
            var shown = (FileStreamResult)controller_for<PersonalController>(name).UserPicture();
            using (var content = new MemoryStream()) {
                shown.FileStream.CopyTo(content);
                // No MVC pipeline runs to write out the result, so the test closes the picture
                // stream itself after copying it.
                shown.FileStream.Dispose();
                CollectionAssert.AreEqual(bytes, content.ToArray());
            }
            ObjectFactory.GetInstance<IPersonalService>().GetUserDescription().should_be_equal_to("I study informatics");

            // A picture of another type must replace the first one, which the content type of the
            // next UserPicture shows.
            controller_for<PersonalController>(name).UpdatePicture(upload("me.gif", "image/gif", new byte[] { 71, 73, 70 }));
            shown = (FileStreamResult)controller_for<PersonalController>(name).UserPicture();
            shown.FileStream.Dispose();
            shown.ContentType.should_be_equal_to("image/gif");
        }
    }
}
