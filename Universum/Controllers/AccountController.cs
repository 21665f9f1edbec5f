/*
 * Handles account pages by checking form input into ModelState and then calling the membership
 * service and the forms-authentication wrapper. Each POST action first runs a private Validate
 * method, which adds errors under field keys or "_FORM" and returns ModelState.IsValid. Only when
 * that passes does it call the membership service and then sign in or redirect. On any failure the
 * same view is returned, so the errors show beside the form. The register and change-password
 * forms get the minimum password length through ViewData on both GET and POST.
 */
using System.Web.Mvc;
using System.Web.Security;
using Universum.Infrastructure.Security;

namespace Universum.Controllers
{
    /// <summary>
    /// Log on, log off, registration and password change over IAuthentication and IMembershipService.
    /// </summary>
    [HandleError]
    public class AccountController : Controller
    {
        public AccountController(IAuthentication formsAuth, IMembershipService membershipService)
        {
            FormsAuth = formsAuth;
            MembershipService = membershipService;
        }

        public IAuthentication FormsAuth { get; private set; }

        public IMembershipService MembershipService { get; private set; }

        public ActionResult LogOn()
        {
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult LogOn(string userName, string password, bool rememberMe, string returnUrl)
        {
            // A failed check re-renders the log-on form with the ModelState errors, and the user
            // is not signed in.
            if (!ValidateLogOn(userName, password)) return View();

            FormsAuth.SignIn(userName, rememberMe);
            // returnUrl is followed only when it is non-empty and Url.IsLocalUrl accepts it; an
            // absolute link to another host falls back to the home page.
            if (!string.IsNullOrEmpty(returnUrl) && Url.IsLocalUrl(returnUrl)) return Redirect(returnUrl);
            return RedirectToAction("Index", "Home");
        }

        public ActionResult LogOff()
        {
            FormsAuth.SignOut();
            return RedirectToAction("LogOn", "Account");
        }

        public ActionResult Register()
        {
            ViewData["PasswordLength"] = MembershipService.MinPasswordLength;
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult Register(string userName, string email, string password, string confirmPassword)
        {
            // Set before validation so the view still has it when the form is re-rendered with
            // errors.
            ViewData["PasswordLength"] = MembershipService.MinPasswordLength;

            // User name and email are not checked here; CreateUser reports problems with them
            // through its status.
            if (ValidateRegistration(password, confirmPassword))
            {
                MembershipCreateStatus createStatus = MembershipService.CreateUser(userName, password, email);

                if (createStatus == MembershipCreateStatus.Success)
                {
                    // A new account is signed in at once with rememberMe off, unlike LogOn, which
                    // passes the user's choice.
                    FormsAuth.SignIn(userName, false);
                    return RedirectToAction("Index", "Home");
                }
                // Any status other than Success becomes one form-level error message.
                ModelState.AddModelError("_FORM", ErrorCodeToString(createStatus));
            }
            return View();
        }

        /// <summary>
        /// Only signed-in users reach either ChangePassword action.
        /// </summary>
        [Authorize]
        public ActionResult ChangePassword()
        {
            ViewData["PasswordLength"] = MembershipService.MinPasswordLength;
            return View();
        }

        [Authorize]
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult ChangePassword(string currentPassword, string newPassword, string confirmPassword)
        {
            ViewData["PasswordLength"] = MembershipService.MinPasswordLength;

            if (ValidateChangePassword(currentPassword, newPassword, confirmPassword))
            {
                // The account changed is the current request's user, taken from
                // User.Identity.Name, not from the form.
                if (MembershipService.ChangePassword(User.Identity.Name, currentPassword, newPassword))
                    return RedirectToAction("ChangePasswordSuccess");
                // A false result is not broken down, so one message covers both a wrong current
                // password and a rejected new one.
                ModelState.AddModelError("_FORM", "The current password is incorrect or the new password is invalid.");
            }
            return View();
        }

        public ActionResult ChangePasswordSuccess()
        {
            return View();
        }

        /// <summary>
        /// Every rule is checked and each failure recorded, not just the first. Example: with
        /// MinPasswordLength 6, newPassword "abc" and confirmPassword "abd" give errors on both
        /// newPassword and _FORM.
        /// </summary>
        private bool ValidateChangePassword(string currentPassword, string newPassword, string confirmPassword)
        {
            if (string.IsNullOrEmpty(currentPassword))
                ModelState.AddModelError("currentPassword", "You must specify a current password.");
            // A null new password counts as too short; an empty one fails too whenever the minimum
            // is above zero.
            if (newPassword == null || newPassword.Length < MembershipService.MinPasswordLength)
                ModelState.AddModelError("newPassword", string.Format("You must specify a new password of {0} or more characters.", MembershipService.MinPasswordLength));
            // string.Equals is ordinal and case-sensitive, and two nulls count as equal, so an
            // empty form passes this rule and fails only on length.
            if (!string.Equals(newPassword, confirmPassword))
                ModelState.AddModelError("_FORM", "The new password and confirmation password do not match.");
            return ModelState.IsValid;
        }

        private bool ValidateLogOn(string userName, string password)
        {
            if (string.IsNullOrEmpty(userName))
                ModelState.AddModelError("username", "You must specify a username.");
            if (string.IsNullOrEmpty(password))
                ModelState.AddModelError("password", "You must specify a password.");
            // ValidateUser is called only when no earlier error is in ModelState, so a blank field
            // never reaches the membership service.
            if (ModelState.IsValid && !MembershipService.ValidateUser(userName, password))
                ModelState.AddModelError("_FORM", "The username or password provided is incorrect.");
            return ModelState.IsValid;
        }

        /// <summary>
        /// The same rules as ValidateChangePassword, minus the current-password check.
        /// </summary>
        private bool ValidateRegistration(string password, string confirmPassword)
        {
            if (password == null || password.Length < MembershipService.MinPasswordLength)
                ModelState.AddModelError("password", string.Format("You must specify a password of {0} or more characters.", MembershipService.MinPasswordLength));
            if (!string.Equals(password, confirmPassword))
                ModelState.AddModelError("_FORM", "The new password and confirmation password do not match.");
            return ModelState.IsValid;
        }

        /// <summary>
        /// Only Success is kept from reaching this method; every status not listed below gets the
        /// generic message.
        /// </summary>
        private static string ErrorCodeToString(MembershipCreateStatus createStatus)
        {
            switch (createStatus)
            {
                case MembershipCreateStatus.DuplicateUserName:
                    return "Username already exists. Please enter a different user name.";
                case MembershipCreateStatus.DuplicateEmail:
                    return "A username for that e-mail address already exists. Please enter a different e-mail address.";
                case MembershipCreateStatus.InvalidEmail:
                    return "The e-mail address provided is invalid. Please check the value and try again.";
                case MembershipCreateStatus.InvalidUserName:
                    return "The user name provided is invalid. Please check the value and try again.";
                default:
                    return "The account could not be created. Please try again.";
            }
        }
    }
}
