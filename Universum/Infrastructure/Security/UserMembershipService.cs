/*
 * Handles sign-in, registration and password changes against the repository, storing passwords as
 * salted PBKDF2 hashes. ValidateUser first seeds a special user when the store holds no users, and
 * then checks the supplied password against the stored one. CreateUser and ChangePassword hash
 * with a fresh random salt, so equal passwords give different stored values, and password_matches
 * re-derives the hash from the salt kept in front of it.
 */
#region

using System;
using System.Linq;
using System.Security.Cryptography;
using System.Web.Configuration;
using System.Web.Security;
using Universum.Infrastructure.Configuration;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries;
using Universum.Model.Domain;

#endregion

namespace Universum.Infrastructure.Security
{
    public class UserMembershipService : IMembershipService
    {
        #region Fields

        private IRepository _repository;

        #endregion

        #region Constructors

        public UserMembershipService(IRepository repository)
        {
            _repository = repository;
        }

        #endregion

        #region Implementation of IMembershipService

        public int MinPasswordLength
        {
            get { return 1; }
        }

        public bool ValidateUser(string userName, string password)
        {
            var usersCount = _repository.Query<User>().Count();
            // On an empty store the special user is created with the password from the
            // SecretaryPassword app setting, so the first sign-in can succeed with that account.
            if (usersCount == 0)
            {
                CreateUser(ConstantIdentifiers.SPECIAL_USER, WebConfigurationManager.AppSettings["SecretaryPassword"], "secretary@localhost.lo");
            }

            // SingleOrDefault yields null for an unknown name and throws if more than one user
            // shares it.
            var user = _repository.Query(new UserWithUsername(userName)).SingleOrDefault();
            return user != null && password_matches(user.Password, password);
        }

        public MembershipCreateStatus CreateUser(string userName, string password, string email)
        {
            var user = new User {Username = userName, Password = hash_of(password, new_salt()), ID = Guid.NewGuid(), Email = email};

            // Checks run in this order and the first failure wins: duplicate email, invalid email,
            // invalid username, duplicate username. An email for which IsNullOrEmpty holds skips
            // the lookup and is reported as InvalidEmail.
            if (email_is_already_registered(email)) return MembershipCreateStatus.DuplicateEmail;
            if (email_is_not_valid(email)) return MembershipCreateStatus.InvalidEmail;

            if (username_is_not_valid(userName)) return MembershipCreateStatus.InvalidUserName;
            if (username_is_already_registered(userName)) return MembershipCreateStatus.DuplicateUserName;

            _repository.SaveOrUpdate(user);

            return MembershipCreateStatus.Success;
        }

        private bool username_is_not_valid(string userName)
        {
            if (userName.IsNullOrEmpty()) return true;

            if (userName.IsValidUsername().IsFalse()) return true;

            return false;
        }

        private bool email_is_not_valid(string email)
        {
            if (email.IsNullOrEmpty()) return true;

            if (email.IsValidEmail().IsFalse()) return true;

            return false;
        }

        private bool username_is_already_registered(string userName)
        {
            if (userName.IsNullOrEmpty()) return false;
            return _repository.Query(new UserWithUsername(userName)).SingleOrDefault() != null;
        }

        private bool email_is_already_registered(string email)
        {
            if (email.IsNullOrEmpty()) return false;
            return _repository.Query(new UserWithEmail(email)).SingleOrDefault() != null;
        }

        public bool ChangePassword(string userName, string oldPassword, string newPassword)
        {
            var user =
                _repository.Query(new UserWithUsername(userName)).
                    SingleOrDefault();

            if (user == null) return false;

            if (password_matches(user.Password, oldPassword).IsFalse()) return false;

            // A new salt is drawn on every change, so the stored string differs even when the same
            // password is set again, and an account kept in plain form becomes hashed here.
            user.Password = hash_of(newPassword, new_salt());
            _repository.SaveOrUpdate(user);
            return true;
        }

        /// <summary>
        /// A password is stored as its salt and its PBKDF2 hash, both in base 64: "salt:hash".
        /// </summary>
        private static string hash_of(string password, string salt)
        {
            // 10000 iterations and a 32-byte derived key; changing either makes every existing
            // stored hash fail to match.
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, Convert.FromBase64String(salt), 10000))
                return salt + ":" + Convert.ToBase64String(pbkdf2.GetBytes(32));
        }

        private static string new_salt()
        {
            var salt = new byte[16];
            using (var random = RandomNumberGenerator.Create()) random.GetBytes(salt);
            return Convert.ToBase64String(salt);
        }

        /// <summary>
        /// An account stored before passwords were hashed keeps its plain password until it is changed.
        /// </summary>
        private static bool password_matches(string stored, string password)
        {
            // The salt is the text before the first colon: for "S:H" the salt is S, and
            // hash_of(password, S) must reproduce "S:H". A string with no colon splits to itself,
            // so salt == stored selects the plain comparison.
            var salt = stored.Split(':')[0];
            return stored == (salt == stored ? password : hash_of(password, salt));
        }

        #endregion
    }
}
