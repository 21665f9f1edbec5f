/*
 * Domain entity holding a feedback comment and the text stored as its submitter.
 */
namespace Universum.Model.Domain.Feedbacks
{
    public class Feedback : DomainEntity
    {
        #region Properties

        public string Comment { get; set; }
        public string SummitedBy { get; set; }

        #endregion

        #region Constructors

        public Feedback()
        {
        }

        #endregion
    }
}
