/*
 * Groups a LabWorkArticle, a LabWorkSubmission and a Class for one view; plain properties with no
 * checks.
 */
using Universum.Model.Domain.Classes;
using Universum.Model.Domain.MyClasses;

namespace Universum.Views.MyClasses
{
    public class MyClassesLabViewModel
    {
        public LabWorkArticle Lab { get; set; }
        public LabWorkSubmission Submission { get; set; }
        public Class Class { get; set; }
    }
}
