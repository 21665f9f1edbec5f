using System;
using System.Collections.Generic;
using System.Linq;
using Universum.Infrastructure.Persistence;
using Universum.Model.Domain.Feedbacks;

namespace Universum.Model.Services.Feedbacks
{
    /// <summary>
    /// Stores users' feedback for the secretary to read and remove.
    /// </summary>
    public class FeedbackServiceImpl : IFeedbackService
    {
        private IRepository _Repository;

        public FeedbackServiceImpl(IRepository repository)
        {
            _Repository = repository;
        }

        public void Register(Feedback feedback)
        {
            _Repository.SaveOrUpdate(feedback);
        }

        public List<Feedback> GetAllFeedbacks()
        {
            return _Repository.Query<Feedback>().ToList();
        }

        /// <summary>
        /// Does nothing when no feedback has this ID.
        /// </summary>
        public void RemoveFeedback(Guid id)
        {
            var feedback = _Repository.Load<Feedback>(id);
            if (feedback.IsNotNull()) _Repository.Remove(feedback);
        }
    }
}
