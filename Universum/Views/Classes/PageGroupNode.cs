/*
 * Tree node for a view. Each node holds one PageGroup, its child nodes, and the page and lab-work
 * articles in that group, so a whole hierarchy hangs from one root node.
 */
using System.Collections.Generic;
using Universum.Model.Domain.Classes;

namespace Universum.Views.Classes
{
    public class PageGroupNode
    {
        private PageGroup pageGroup;
        /// <summary>
        /// Children nest recursively, and no list is created here, so each stays null until a
        /// caller assigns it.
        /// </summary>
        private IList<PageGroupNode> nodes;
        private IList<PageArticle> articles;
        private IList<LabWorkArticle> labWorkArticles;
        public PageGroup PageGroup
        {
            get { return pageGroup; }
            set { pageGroup = value; }
        }
        public IList<PageGroupNode> Nodes
        {
            get { return nodes; }
            set { nodes = value; }
        }
        public IList<PageArticle> ArticleList
        {
            get { return articles; }
            set { articles = value; }
        }
        public IList<LabWorkArticle> LabWorkList
        {
            get { return labWorkArticles; }
            set { labWorkArticles = value; }
        }
    }
}
