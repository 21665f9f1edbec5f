/*
 * An article that records, by Guid, the page group it belongs to.
 */
#region

using System;

#endregion

namespace Universum.Model.Domain.Classes
{
    public class PageArticle : Article
    {
        #region PageGroupId

        private Guid pageGroupId;

        public Guid PageGroupId
        {
            get { return pageGroupId; }
            set { pageGroupId = value; }
        }

        #endregion
    }
}
