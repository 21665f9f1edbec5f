/*
 * View model for a class listing that keeps two separate lists of Class records, one for signed
 * classes and one for unsigned ones; both stay null until assigned.
 */
using System.Collections.Generic;
using System.Web;
using Universum.Model.Domain.Classes;

namespace Universum.Views.MyClasses
{
    public class MyClassesIndexViewModel
    {
        IList<Class> unSignedClasses;
        IList<Class> signedClasses;
        public IList<Class> UnSignedClasses
        {
            get { return unSignedClasses; }
            set { unSignedClasses = value; }
        }
        public IList<Class> SignedClasses
        {
            get { return signedClasses; }
            set { signedClasses = value; }
        }
    }
}
