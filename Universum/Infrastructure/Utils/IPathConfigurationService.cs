/*
 * Supplies configured file-system paths for pictures, the database file, search index folders and
 * resources.
 */
namespace Universum.Infrastructure.Utils
{
    public interface IPathConfigurationService
    {
        string UserPicturePath { get; }
        string DatabaseFilePath { get; }
        string BlogIndexingFolderPath { get; }
        string QuestionIndexingFolderPath { get; }
        string TeacherArticleIndexingFolderpath { get; }
        string ResourcesPath { get; }
    }
}
