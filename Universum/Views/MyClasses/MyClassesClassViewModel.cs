/*
 * Pairs a Class with a PageGroupNode root for one view; plain properties.
 */
using Universum.Model.Domain.Classes;
using Universum.Views.Classes;

namespace Universum.Views.MyClasses
{
    public class MyClassesClassViewModel
    {
        public PageGroupNode Root { get; set; }
        public Class Class { get; set; }
    }
}
