/*
 * Reads and writes files and folders under the configured resources directory, with folder
 * operations scoped to a subdirectory named after the current user. Every path a caller passes
 * goes through combine_inside, which throws when the result would land outside its base directory.
 * FileExists, GetStreamFor, WriteToDiskFrom and DeleteFile use the resources root, while the
 * directory methods use the user's subdirectory, so User must be assigned before those are called.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using Universum.Infrastructure.Configuration;

#endregion

namespace Universum.Model.Services
{
    public class FileService : IFileService
    {
        #region Properties

        public IPrincipal User { get; set; }

        #endregion

        #region Implementation of IFileService

        public bool FileExists(string filePath)
        {
            return File.Exists(to_complete_path(filePath));
        }

        public Stream GetStreamFor(string filePath)
        {
            string completeFilePath = to_complete_path(filePath);
            // The file is opened read-only while others may still read, write or delete it; the
            // caller owns the stream and must dispose it.
            return new FileStream(completeFilePath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete);
        }

        private string to_complete_path(string filePath)
        {
            return combine_inside(ConstantIdentifiers.RESOURCES_PATH, filePath);
        }

        private static string combine_inside(string basePath, string path)
        {
            // Both sides are made absolute and stripped of trailing separators before they are
            // compared. The prefix check adds a separator, so a base of res does not admit res2.
            // With base res, the path ../x resolves outside it and throws
            // UnauthorizedAccessException. An empty side is treated as the current directory, and
            // the combined path is returned rather than the absolute one.
            var combined = Path.Combine(basePath, path);
            var root = Path.GetFullPath(basePath.Length == 0 ? "." : basePath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var full = Path.GetFullPath(combined.Length == 0 ? "." : combined)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (!full.Equals(root, StringComparison.OrdinalIgnoreCase) &&
                !full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException();
            return combined;
        }

        public void WriteToDiskFrom(HttpPostedFileBase resourceFile, string toPath)
        {
            var completeFilePath = to_complete_path(toPath);

            string dir = Path.GetDirectoryName(completeFilePath);
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            // SaveAs then writes the upload over the empty file created here.
            if (!File.Exists(completeFilePath)) File.Create(completeFilePath).Close();

            resourceFile.SaveAs(completeFilePath);
        }

        public void WriteDirectory(string newFolderName, string path)
        {
            var userRootPath = GetUserDirectory();
            var newDirectory = combine_inside(userRootPath, Path.Combine(path, newFolderName));
            if (!Directory.Exists(newDirectory)) Directory.CreateDirectory(newDirectory);
        }

        public bool DirectoryExists(string directoryPath)
        {
            return Directory.Exists(combine_inside(GetUserDirectory(), directoryPath));
        }

        public IList<string> GetDirectoriesFor()
        {
            var userRootPath = GetUserDirectory();

            if (!Directory.Exists(userRootPath)) return new List<string>();

            // Returns full paths, unlike GetAllDirectoriesFor.
            return Directory.GetDirectories(userRootPath).ToList();
        }

        private string GetUserDirectory()
        {
            return Path.Combine(ConstantIdentifiers.RESOURCES_PATH, User.Identity.Name);
        }

        public IList<string> GetAllDirectoriesFor(string path)
        {
            var retPath = to_configured_path(path);

            if (Directory.Exists(retPath).IsFalse()) return new List<string>();

            var directories = new List<string>();
            // Cuts off the base path and the separator after it: under a base of res/bob/docs, the
            // entry res/bob/docs/img becomes img.
            Directory.GetDirectories(retPath).ToList().ForEach(directory_name => directories.Add(directory_name.Substring(retPath.Length+1)));
            return directories;
        }

        private string to_configured_path(string path)
        {
            var userRootPath = GetUserDirectory();
            return combine_inside(userRootPath, path);
        }

        public IList<string> GetAllFilesFor(string path)
        {
            var completePath = to_configured_path(path);
            if (Directory.Exists(completePath))
            {
                return Directory.GetFiles(completePath).ToList();
            }
            return new List<string>();
        }

        public void DeleteFolder(string path)
        {
            string completeDirPath = to_configured_path(path);
            // Without the recursive flag, Directory.Delete throws an IOException when the folder
            // is not empty.
            Directory.Delete(completeDirPath);
        }

        public void DeleteFile(string path)
        {
            // Unlike DeleteFolder, this path is resolved from the resources root, not from the
            // user's subdirectory.
            string completeFilePath = to_complete_path(path);
            File.Delete(completeFilePath);
        }

        #endregion
    }
}
