/*
 * Reads six path settings from appSettings once, at construction. Each key is the name of its own
 * property, taken by MemberUtil from a lambda; for example, DatabaseFilePath is read from the key
 * "DatabaseFilePath". A key that is missing leaves its property null.
 */
using System.Collections.Specialized;
using System.Web;
using System.Web.Configuration;

namespace Universum.Infrastructure.Utils
{
    /// <summary>
    /// Default implementation for <see cref="IPathConfigurationService"/>
    /// </summary>
    public class PathConfigurationService : IPathConfigurationService
    {
        /// <summary>
        /// Default constructor reading all necessary server path information from <see cref="WebConfigurationManager"/>
        /// </summary>
        public PathConfigurationService()
        {
            NameValueCollection settings = WebConfigurationManager.AppSettings;
            // The config keys must match the property names exactly, including the lowercase "p"
            // in TeacherArticleIndexingFolderpath.
            this.UserPicturePath = settings[MemberUtil<PathConfigurationService>.MemberName(it => it.UserPicturePath)];
            this.DatabaseFilePath = settings[MemberUtil<PathConfigurationService>.MemberName(it => it.DatabaseFilePath)];
            this.BlogIndexingFolderPath = settings[MemberUtil<PathConfigurationService>.MemberName(it => it.BlogIndexingFolderPath)];
            QuestionIndexingFolderPath = settings[MemberUtil<PathConfigurationService>.MemberName(it => it.QuestionIndexingFolderPath)];
            this.TeacherArticleIndexingFolderpath = settings[MemberUtil<PathConfigurationService>.MemberName(it => it.TeacherArticleIndexingFolderpath)];
            this.ResourcesPath = settings[MemberUtil<PathConfigurationService>.MemberName(it => it.ResourcesPath)];
        }

        /// <summary>
        /// This is the only path with a public setter, so callers can replace it after
        /// construction; the other paths are fixed once read.
        /// </summary>
        public string UserPicturePath { get; set; }

        public string DatabaseFilePath { get; private set; }

        public string BlogIndexingFolderPath { get; private set; }

        public string QuestionIndexingFolderPath { get; private set; }

        public string TeacherArticleIndexingFolderpath { get; private set; }

        public string ResourcesPath { get; private set; }
    }
}
