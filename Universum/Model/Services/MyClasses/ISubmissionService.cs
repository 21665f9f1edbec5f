/*
 * Declares lab work submission operations: obtaining one per user, attaching an uploaded file,
 * finding or removing them by lab work, and streaming stored files.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Universum.Model.Domain.MyClasses;

namespace Universum.Model.Services.MyClasses
{
    public interface ISubmissionService
    {
        LabWorkSubmission CreateNewSubmissionOrGetBy(Guid guid, string username);
        /// <summary>
        /// Takes the upload as an HttpPostedFileBase, tying callers to System.Web request handling.
        /// </summary>
        void Register(LabWorkSubmission submission, HttpPostedFileBase work);
        void RemoveByLabWorkId(Guid labWorkId);
        LabWorkSubmission GetSubmissionById(Guid id);
        System.IO.Stream GetFileSubmissionStream(LabWorkSubmission submission);
        IList<LabWorkSubmission> GetSubmissionsByLabWorkId(Guid guid);
    }
}
