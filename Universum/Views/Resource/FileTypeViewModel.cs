/*
 * Plain data for a view: a file's name, its Id and two flags.
 */
namespace Universum.Views.Resource
{
    public class FileTypeViewModel
    {
        public string FileName { get; set; }
        public string Id { get; set; }
        public bool IsImage { get; set; }
        public bool IsContentPresentationPossible { get; set; }
    }
}
