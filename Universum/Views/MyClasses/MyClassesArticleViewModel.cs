/*
 * Pairs a page article with the class it is shown for.
 */
using Universum.Model.Domain.Classes;

namespace Universum.Views.MyClasses
{
    public class MyClassesArticleViewModel
    {
        public PageArticle Article { get; set; }
        public Class Class { get; set; }
    }
}
