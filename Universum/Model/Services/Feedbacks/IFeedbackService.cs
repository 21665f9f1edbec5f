/*
 * Contract for registering, listing and removing feedback entries by id.
 */
using System;
using System.Collections.Generic;
using Universum.Model.Domain.Feedbacks;

namespace Universum.Model.Services.Feedbacks
{
    public interface IFeedbackService
    {
        void Register(Feedback feedback);

        List<Feedback> GetAllFeedbacks();

        void RemoveFeedback(Guid id);
    }
}
