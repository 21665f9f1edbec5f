/*
 * Holds the list of Class objects that a view shows; no logic.
 */
using System.Collections.Generic;
using Universum.Model.Domain.Classes;

namespace Universum.Views.Classes
{
    public class ClassesIndexViewModel
    {
        public IList<Class> Classes { get; set; }
    }
}
