/*
 * Puts file-system work behind an interface: existence checks, opening a file stream, saving an
 * uploaded file, creating, listing and deleting folders and files.
 */
using System.Collections.Generic;
using System.IO;
using System.Web;

namespace Universum.Model.Services
{
    public interface IFileService
    {
        bool FileExists(string filePath);
        bool DirectoryExists(string directoryPath);
        Stream GetStreamFor(string filePath);
        void WriteToDiskFrom(HttpPostedFileBase resourceFile, string path);
        void WriteDirectory(string newFolderName, string path);
        IList<string> GetAllDirectoriesFor(string path);
        IList<string> GetAllFilesFor(string path);
        void DeleteFolder(string path);
        void DeleteFile(string path);
    }
}
