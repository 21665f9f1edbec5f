using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Persistence.Queries.MyClasses;
using Universum.Model.Domain.MyClasses;

namespace Universum.Model.Services.MyClasses
{
    /// <summary>
    /// Students' lab work submissions. The record is stored in the repository and the file is
    /// written through IFileService under the resources folder, in a folder per lab work and
    /// student: lab-submissions/{lab work ID}/{username}/{file name}. A user name never holds a
    /// dash, so that folder never meets a user's own resource folder. One submission is kept per
    /// lab work and student: a new one replaces the old record's file.
    /// </summary>
    public class SubmissionServiceImpl : ISubmissionService
    {
        private const string SUBMISSIONS_FOLDER = "lab-submissions";
        private const string DEFAULT_FILE_NAME = "submission";

        private IRepository _Repository;
        private IPrincipal _Principal;
        private IFileService _FileService;

        public SubmissionServiceImpl(IRepository repository, IPrincipal principal, IFileService fileService)
        {
            _Repository = repository;
            _Principal = principal;
            _FileService = fileService;
        }

        /// <summary>
        /// The stored submission of the user for the lab work, or a fresh unsaved one.
        /// </summary>
        public LabWorkSubmission CreateNewSubmissionOrGetBy(Guid guid, string username)
        {
            var stored = get_stored(guid, username);
            if (stored.IsNotNull()) return stored;

            return new LabWorkSubmission
                       {
                           ID = Guid.NewGuid(),
                           LabWorkArticleId = guid,
                           Username = username
                       };
        }

        /// <summary>
        /// The submission is registered for the current principal, whatever user name was
        /// posted with it. The file is written before the record is stored, so a stored record
        /// always has its file. Nothing happens without a file.
        /// </summary>
        public void Register(LabWorkSubmission submission, HttpPostedFileBase work)
        {
            if (submission.IsNull() || work.IsNull()) return;

            var username = _Principal.Identity.Name;
            var stored = get_stored(submission.LabWorkArticleId, username);

            if (stored.IsNull())
            {
                stored = new LabWorkSubmission
                             {
                                 ID = Guid.NewGuid(),
                                 LabWorkArticleId = submission.LabWorkArticleId,
                                 Username = username
                             };
            }

            var fileName = file_name_from(work.FileName);
            var oldPath = stored.FileName.IsNullOrEmpty() ? null : path_for(stored);

            stored.FileName = fileName;
            stored.ContentType = work.ContentType;
            stored.SubmittedAt = DateTime.Now;

            var newPath = path_for(stored);
            if (oldPath.IsNotNull() && oldPath != newPath) delete_file(oldPath);

            _FileService.WriteToDiskFrom(work, newPath);
            _Repository.SaveOrUpdate(stored);
        }

        /// <summary>
        /// Removes every submission of the lab work, its file along with its record.
        /// </summary>
        public void RemoveByLabWorkId(Guid labWorkId)
        {
            var submissions = _Repository.Query(new LabWorkSubmissionByLabWorkId(labWorkId)).ToList();
            foreach (var submission in submissions)
            {
                if (!submission.FileName.IsNullOrEmpty()) delete_file(path_for(submission));
                _Repository.Remove(submission);
            }
        }

        public LabWorkSubmission GetSubmissionById(Guid id)
        {
            return _Repository.Load<LabWorkSubmission>(id);
        }

        /// <summary>
        /// The caller owns the returned stream and must dispose it.
        /// </summary>
        public Stream GetFileSubmissionStream(LabWorkSubmission submission)
        {
            return _FileService.GetStreamFor(path_for(submission));
        }

        /// <summary>
        /// Newest first.
        /// </summary>
        public IList<LabWorkSubmission> GetSubmissionsByLabWorkId(Guid guid)
        {
            return _Repository.Query(new LabWorkSubmissionByLabWorkId(guid)).ToList()
                .OrderByDescending(it => it.SubmittedAt)
                .ToList();
        }

        private LabWorkSubmission get_stored(Guid labWorkId, string username)
        {
            return _Repository.Query(new LabWorkSubmissionByLabWorkIdAndUsername(labWorkId, username)).FirstOrDefault();
        }

        /// <summary>
        /// Relative to the resources folder, as IFileService expects.
        /// </summary>
        private static string path_for(LabWorkSubmission submission)
        {
            return Path.Combine(SUBMISSIONS_FOLDER,
                                Path.Combine(submission.LabWorkArticleId.ToString(),
                                             Path.Combine(submission.Username ?? "", submission.FileName ?? DEFAULT_FILE_NAME)));
        }

        /// <summary>
        /// Browsers may send the whole client path, with either kind of separator; only the last
        /// part is kept, and a name that is no file name is replaced.
        /// </summary>
        private static string file_name_from(string postedName)
        {
            if (postedName.IsNullOrEmpty()) return DEFAULT_FILE_NAME;

            var name = postedName.Substring(postedName.LastIndexOfAny(new[] {'\\', '/'}) + 1).Trim();
            if (name.IsNullOrEmpty() || name == "." || name == ".." || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return DEFAULT_FILE_NAME;

            return name;
        }

        private void delete_file(string path)
        {
            try
            {
                _FileService.DeleteFile(path);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
