using System.Web;

namespace Universum.Model.Services
{
    /// <summary>
    /// The site URL of a file under the Content folder, from its path relative to that folder.
    /// </summary>
    public class ContentDirectoryService
    {
        public ContentDirectoryService(string relativePath)
        {
            var applicationPath = (HttpRuntime.AppDomainAppVirtualPath ?? "/").TrimEnd('/');
            Path = applicationPath + "/Content/" + relativePath.Replace('\\', '/');
        }

        public string Path { get; private set; }
    }
}
