/*
 * Extends Article with a question's answered and closed flags and the lists of offensive reports
 * and votes it has received. Each property simply reads or writes its own backing field.
 */
using System.Collections.Generic;

namespace Universum.Model.Domain.QuestionIT
{
    public class Question : Article
    {
        public bool Answered
        {
            get
            {
                return _answered;
            }
            set
            {
                _answered = value;
            }
        }

        public bool Closed
        {
            get
            {
                return _closed;
            }
            set
            {
                _closed = value;
            }
        }

        /// <summary>
        /// The backing list is never initialised here, so it stays null until something assigns it.
        /// </summary>
        public IList<OffensiveQuestion> ConsideredOffensiveBy
        {
            get
            {
                return _consideredOffensiveBy;
            }
            set
            {
                _consideredOffensiveBy = value;
            }
        }

        /// <summary>
        /// Also null until assigned, as no default list is created.
        /// </summary>
        public IList<VoteQuestion> VotedBy
        {
            get
            {
                return _votedBy;
            }
            set
            {
                _votedBy = value;
            }
        }

        private bool _answered;
        private bool _closed;
        private IList<OffensiveQuestion> _consideredOffensiveBy;
        private IList<VoteQuestion> _votedBy;
    }
}
