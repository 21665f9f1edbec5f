/*
 * View model for creating or editing a class's content, carrying the Class and the root
 * PageGroupNode of its page-group tree.
 */
using Universum.Model.Domain.Classes;

namespace Universum.Views.Classes
{
    public class ClassesEditOrCreateContentViewModel
    {
        private PageGroupNode root;
        public PageGroupNode Root
        {
            get { return root; }
            set { root = value; }
        }
        /// <summary>
        /// The @ prefix lets the keyword class serve as the field name.
        /// </summary>
        private Class @class;
        public Class Class
        {
            get { return @class; }
            set { @class = value; }
        }
    }
}
