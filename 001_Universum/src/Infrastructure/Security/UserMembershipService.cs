#region

using System;
using System.Linq;
using System.Web.Security;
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
            if (usersCount == 0)
            {
                CreateUser("secretary", "DEFAULT_PASSWORD_PLACEHOLDER", "secretary@localhost.lo");
            }

            return _repository.Query(new UserWithUsernameAndPassword(userName, password)).SingleOrDefault() != null;
        }

        public MembershipCreateStatus CreateUser(string userName, string password, string email)
        {
            var user = new User {Username = userName, Password = password, ID = Guid.NewGuid(), Email = email};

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

            if (user.Password.Equals(oldPassword).IsFalse()) return false;

            user.Password = newPassword;
            _repository.SaveOrUpdate(user);
            return true;
        }

        #endregion
    }
}
