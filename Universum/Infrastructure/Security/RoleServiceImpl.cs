/*
 * Decides roles from the shape of the username alone. A name that matches the student pattern is
 * Student, the special user is Secretary, and any other signed-in name is Teacher. A null
 * principal, or the name "anonymous", has no role.
 */
namespace Universum.Infrastructure.Security
{
    using System;
    using System.Security.Principal;
    using Universum.Infrastructure.Configuration;
    using Universum.Infrastructure.Persistence;
    using Universum.Infrastructure.Utils;
    using Universum.Model.Services;
    using System.Text.RegularExpressions;
    using Universum.Model.Domain;
    using FlimFlan.ReadableRex;

    public class RoleServiceImpl : IRoleService
    {
        public enum RoleType
        {
            Student,
            Teacher,
            Secretary
        }
        
        #region Fields
        
        private IRepository _Repository;
        private IPrincipal _Principal;
        public Regex studentRegistrationRegex;
        public Regex teacherRegistrationRegex;

        #endregion
        
        #region Constructors
        
        public RoleServiceImpl(IRepository repository, IPrincipal principal)
        {
            this._Repository = repository;
            this._Principal = principal;
            // Builds a pattern anchored at the start: exactly four non-digits followed by exactly
            // four digits. "abcd1234" matches, and because there is no end anchor, "abcd1234xyz"
            // matches too.
            string pattern = Pattern.With.AtBeginning.NonDigit.Repeat.Exactly(4).Digit.Repeat.Exactly(4).ToString();
            studentRegistrationRegex = new Regex(pattern, RegexOptions.Compiled);
        }
        
        #endregion
        
        #region Methods
        
        public bool IsInRole(string roleName)
        {
            if (this._Principal == null || this._Principal.Identity.Name == "anonymous")
            {
                return false;
            }
            else
            {
                // The role name is parsed ignoring case, so "student" works. A name that is not a
                // RoleType member makes Enum.Parse throw instead of returning false.
                var role = System.Enum.Parse(typeof (RoleType), roleName, true);
                if (role.IsNotNull() && role.Cast<RoleType>().IsNotNull())
                {
                    switch (role.Cast<RoleType>())
                    {
                        case RoleType.Student:
                            return studentRegistrationRegex.Match(_Principal.Identity.Name).Success;
                        case RoleType.Teacher:
                            // Teacher means the name fails the student pattern and, once
                            // lowercased, is not equal to the special user.
                            return studentRegistrationRegex.Match(_Principal.Identity.Name).Success.IsFalse() &&
                                _Principal.Identity.Name.ToLower().Equals(ConstantIdentifiers.SPECIAL_USER).IsFalse();
                        case RoleType.Secretary:
                            return _Principal.Identity.Name.ToLower().Equals(ConstantIdentifiers.SPECIAL_USER);
                    }
                }
                return false;
            }
        }
        #endregion
    }
}
