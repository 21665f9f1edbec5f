/*
 * PageArticle subclass that adds a submission end date and time.
 */
using System;

namespace Universum.Model.Domain.Classes
{
    public class LabWorkArticle : PageArticle
    {
        public LabWorkArticle() {}

        public DateTime SubmissionEnd { get; set; }
    }
}
