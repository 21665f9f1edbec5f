/*
 * View model that pairs one lab work article with its submissions; both are plain properties with
 * no logic and stay null until set.
 */
using System.Collections.Generic;
using System.Linq;using System.Web;
using System.Collections;
using Universum.Model.Domain.Classes;
using Universum.Model.Domain.MyClasses;

namespace Universum.Views.Classes
{
    public class ClassesLabWorkViewModel
    {
        private LabWorkArticle labWork;private IList<LabWorkSubmission> submissions;

        public LabWorkArticle LabWork
        {
            get
            {
                return labWork;
            }

            set
            {
                labWork = value;
            }
        }

        /// <summary>
        /// Returns the same list instance that was assigned, so later changes to it show through.
        /// </summary>
        public IList<LabWorkSubmission> Submissions
        {
            get
            {
                return submissions;
            }

            set
            {
                submissions = value;
            }
        }
    }
}
