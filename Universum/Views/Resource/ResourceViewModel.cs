/*
 * Holds data for the resource views: a resource list, one selected resource, directory names,
 * string-keyed file-type groups, two flags and a user path. The constructor creates the list and
 * the dictionary empty rather than null, while ResourceItem, Directories and UserPath start null.
 */
using System.Collections.Generic;
using System.Web;
using Universum.Model.Domain;
using Universum.Model.Services;

namespace Universum.Views.Resource
{
    public class ResourceViewModel:UniversumViewModel
    {
        public IList<Universum.Model.Domain.Resource> ResourcesList;

        public Universum.Model.Domain.Resource ResourceItem;

        public IList<string> Directories;

        public Dictionary<string, IList<FileTypeViewModel>> FileTypes;

        private bool _isInsideFolder;
        public bool IsInsideFolder { get => _isInsideFolder; set => _isInsideFolder = value; }

        private bool _isAcceptedContentType;
        public bool IsAcceptedContentType { get => _isAcceptedContentType; set => _isAcceptedContentType = value; }
        private string _userPath;
        public string UserPath { get => _userPath; set => _userPath = value; }

        public ResourceViewModel()
            : base()
        {
            this.ResourcesList = new List<Universum.Model.Domain.Resource>();
            this.FileTypes = new Dictionary<string, IList<FileTypeViewModel>>();
        }
    }
}
