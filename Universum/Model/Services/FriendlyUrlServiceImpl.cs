/*
 * Turns free text into a URL slug by replacing disallowed characters with dashes.
 */
#region

using System;
using System.Security.Principal;
using System.Text.RegularExpressions;
using Universum.Infrastructure.Persistence;

#endregion

namespace Universum.Model.Services
{
    public class FriendlyUrlServiceImpl : IFriendlyUrlService
    {
        /// <summary>
        /// Matches any single character that is not an ASCII letter, digit or underscore.
        /// </summary>
        private static Regex accepted_characters_pattern = new Regex("[^a-zA-Z_0-9]", RegexOptions.Compiled);
        private static Regex duplicate_dashes_pattern = new Regex("(-)+", RegexOptions.Compiled);
        private IPrincipal _Principal;
        private IRepository _Repository;

        #region Constructors

        public FriendlyUrlServiceImpl(IPrincipal principal, IRepository repository)
        {
            _Principal = principal;
            _Repository = repository;
        }

        #endregion

        #region Implementation of IFriendlyUrlService

        public string CreateSlugFrom(String @string)
        {
            if (@string.IsNullOrEmpty().IsFalse())
            {
                // Letter case is kept. For "Hello, World!" the replace gives "Hello--World-" and
                // the collapse gives "Hello-World-", and then TrimFront and TrimBack run with '-'.
                String cleaned = accepted_characters_pattern.Replace(@string, "-");
                cleaned = duplicate_dashes_pattern.Replace(cleaned, "-");
                cleaned = cleaned.TrimFront('-').TrimBack('-');
                return cleaned;
            }
            // Input for which IsNullOrEmpty holds is returned unchanged.
            return @string;
        }

        #endregion
    }
}
