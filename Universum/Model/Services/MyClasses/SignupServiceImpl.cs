using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries.MyClasses;
using Universum.Model.Domain.Classes;
using Universum.Model.Domain.MyClasses;

namespace Universum.Model.Services.MyClasses
{
    /// <summary>
    /// Sign-ups of the current principal to classes; a user is signed up to a class at most once.
    /// </summary>
    public class SignupServiceImpl : ISignupService
    {
        private IRepository _Repository;
        private IPrincipal _Principal;

        public SignupServiceImpl(IRepository repository, IPrincipal principal)
        {
            _Repository = repository;
            _Principal = principal;
        }

        /// <summary>
        /// Does nothing when the class does not exist or the user is already signed up for it.
        /// </summary>
        public void SignUpFor(Guid classId)
        {
            var username = _Principal.Identity.Name;

            if (_Repository.Load<Class>(classId).IsNull()) return;
            if (_Repository.Query(new SignupByClassIdAndUsername(classId, username)).Any()) return;

            _Repository.SaveOrUpdate(new Signup
                                         {
                                             ID = Guid.NewGuid(),
                                             ClassId = classId,
                                             Username = username
                                         });
        }

        /// <summary>
        /// The stored classes the current user signed up for, by name; sign-ups whose class is gone
        /// are left out.
        /// </summary>
        public IList<Class> SignedForClasses()
        {
            var signups = _Repository.Query(new SignupByUsername(_Principal.Identity.Name)).ToList();

            return signups.Select(it => it.ClassId)
                .Distinct()
                .Select(id => _Repository.Load<Class>(id))
                .Where(it => it.IsNotNull())
                .OrderBy(it => it.Name)
                .ToList();
        }

        /// <summary>
        /// Every stored class the current user has not signed up for, by name.
        /// </summary>
        public IList<Class> UnSignedForClasses()
        {
            var signedIds = _Repository.Query(new SignupByUsername(_Principal.Identity.Name)).ToList()
                .Select(it => it.ClassId)
                .ToList();

            return _Repository.Query<Class>().ToList()
                .Where(it => !signedIds.Contains(it.ID))
                .OrderBy(it => it.Name)
                .ToList();
        }
    }
}
