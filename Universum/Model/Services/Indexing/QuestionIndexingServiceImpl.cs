/*
 * Keeps a Lucene index of questions and their replies in one folder and maps search hits back to
 * Question entities loaded through the repository. Each write opens a LuceneIndexBuilder, makes
 * one change and disposes it; Find opens and closes a LuceneSearchIndex; all these index
 * operations run inside one static lock. Replies use the same document layout as questions, and a
 * hit on a reply resolves to its parent question. ReBuildAll deletes the folder and re-adds
 * everything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Universum.Infrastructure.Configuration;
using Lucene.Net.Documents;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Utils;
using Universum.Model.Domain;
using Universum.Model.Domain.QuestionIT;
using Document = Lucene.Net.Documents.Document;
using Field = Lucene.Net.Documents.Field;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Hits = Lucene.Net.Search.Hits;
using Query = Lucene.Net.Search.Query;
using DateTools = Lucene.Net.Documents.DateTools;

namespace Universum.Model.Services.Indexing
{
    public class QuestionIndexingServiceImpl : IQuestionIndexingService
    {
        /// <summary>
        /// Static, so all instances serialize on one monitor while each opens its own builder or
        /// searcher on the shared folder.
        /// </summary>
        private static readonly object lock_object = new object(); //for "document saved" event lockless lucene builders
        private IRepository _Repository;
        /// <summary>
        /// Set only while a call holds lock_object; the Close methods dispose it and reset it to
        /// null.
        /// </summary>
        private LuceneIndexBuilder _IndexBuilder;
        private LuceneSearchIndex _IndexSearcher;

        public QuestionIndexingServiceImpl(IRepository repository)
        {
            this._Repository = repository;
        }

        private void StartSearcher()
        {
            _IndexSearcher =
                new LuceneSearchIndex(ConstantIdentifiers.LUCENE_INDEXING_FOLDER_QUESTION);
        }

        private void StartBuilder()
        {
            // The second argument is false here and true only in ReBuildAll, which builds right
            // after deleting the folder.
            _IndexBuilder = new LuceneIndexBuilder(ConstantIdentifiers.LUCENE_INDEXING_FOLDER_QUESTION, false);
        }

        private void CloseBuilder()
        {
            _IndexBuilder.Dispose();
            _IndexBuilder = null;
        }

        private void CloseSearcher()
        {
            _IndexSearcher.Dispose();
            _IndexSearcher = null;
        }

        #region Question CRUD operations

        /// <summary>
        /// The finally block disposes the builder even when building the document or the change
        /// throws, so the next call opens a fresh one.
        /// </summary>
        public void Add(Question entity)
        {
            lock (lock_object)
            {
                StartBuilder();
                try
                {
                    _IndexBuilder.AddDocument(GetDocument(entity));
                }
                finally
                {
                    CloseBuilder();
                }
            }
        }

        public void Remove(Question entity)
        {
            lock (lock_object)
            {
                StartBuilder();
                try
                {
                    // The document to remove is rebuilt from the entity's current values; matching
                    // it in the index is left to LuceneIndexBuilder.
                    _IndexBuilder.RemoveDocument(GetDocument(entity));
                }
                finally
                {
                    CloseBuilder();
                }
            }
        }

        public void Update(Question entity)
        {
            lock (lock_object)
            {
                StartBuilder();
                try
                {
                    _IndexBuilder.UpdateDocument(GetDocument(entity));
                }
                finally
                {
                    CloseBuilder();
                }
            }
        }

        /// <summary>
        /// Pages over raw hits, not questions: stale hits are dropped and reply hits collapse onto
        /// their question, so a page can hold fewer than pageSize questions, in first-hit order.
        /// </summary>
        public List<Question> Find(string query, int pageIndex, int pageSize)
        {
            List<Question> results = new List<Question>();
            Hits searchResultList;
            lock (lock_object)
            {
                StartSearcher();
                searchResultList = _IndexSearcher.Find(query, null);
                CloseSearcher();
            }

            if (searchResultList != null && searchResultList.Length() > 0)
            {
                //Pagination
                int fromIndex = pageIndex*pageSize;
                // Example: pageIndex 1, pageSize 10 and 25 hits read hits 10 to 19; with 15 hits
                // toIndex clamps to 15; with 8 hits fromIndex 10 is past the end and the loop does
                // not run.
                int toIndex = (pageIndex + 1)*pageSize;
                if (searchResultList.Length() < toIndex)
                {
                    toIndex = searchResultList.Length();
                }


                for (int i = fromIndex; i < toIndex; i++)
                {
                    // Loaded as Article so one call serves questions and replies, through the
                    // untokenized ID field GetDocument stores.
                    Article article =
                        _Repository.Load<Article>(new Guid(searchResultList.Doc(i).Get(MemberUtil<DomainEntity>.MemberName(it => it.ID))));
                    if (article == null)
                    {
                        // Removing the stale document is an index write, so it takes the same lock
                        // as every other write.
                        lock(lock_object) //other wise lucene will lump up cuz of no lock
                        {
                            StartBuilder();
                            _IndexBuilder.RemoveDocument(searchResultList.Doc(i));
                            CloseBuilder();
                        }
                    }
                    else
                    {
                        // Anything not a Question is treated as a QuestionReply, and its
                        // QuestionId loads the parent.
                        if (article.Cast<Question>().IsNotNull())
                        {
                            // Keeps a question reached through several hits, such as itself and
                            // its replies, from being listed twice, by the list's equality
                            // comparison.
                            if (!results.Contains(article.Cast<Question>()))
                            {
                                results.Add(article.Cast<Question>());
                            }
                        }
                        else
                        {
                            var question = _Repository.Load<Question>(article.Cast<QuestionReply>().QuestionId);
                            if (!results.Contains(question))
                            {
                                results.Add(question);
                            }
                        }
                    }
                }
            }

            return results;
        }

        #endregion

        #region Question-Replies CRUD operations

        public void Add(QuestionReply entity)
        {
            lock (lock_object)
            {
                StartBuilder();
                try
                {
                    _IndexBuilder.AddDocument(GetDocument(entity));
                }
                finally
                {
                    CloseBuilder();
                }
            }
        }

        public void Remove(QuestionReply entity)
        {
            lock (lock_object)
            {
                StartBuilder();
                try
                {
                    _IndexBuilder.RemoveDocument(GetDocument(entity));
                }
                finally
                {
                    CloseBuilder();
                }
            }
        }

        public void Update(QuestionReply entity)
        {
            lock (lock_object)
            {
                StartBuilder();
                try
                {
                    _IndexBuilder.UpdateDocument(GetDocument(entity));
                }
                finally
                {
                    CloseBuilder();
                }
            }
        }

        /// <summary>
        /// Callers through IIndexingServiceBase&lt;QuestionReply&gt; get null, not an empty list.
        /// </summary>
        List<QuestionReply> IIndexingServiceBase<QuestionReply>.Find(string query, int pageIndex, int pageSize)
        {
            //Not Needed, as this entity does not need to be full textual.
            return null;
        }


        #endregion

        #region CRUD Helper methods

        /// <summary>
        /// ID and Slug are stored untokenized for exact terms; Title and Text are tokenized with
        /// term vectors and are the fields LuceneSearchIndex searches; Created and Publish are
        /// stored at day resolution but not indexed. Null or empty Slug, Title and Text become a
        /// single space.
        /// </summary>
        private Lucene.Net.Documents.Document GetDocument(Article entity)
        {
            Lucene.Net.Documents.Document doc = new Lucene.Net.Documents.Document();
            doc.Add(new Field(MemberUtil<Article>.MemberName(it => it.ID), entity.ID.ToString(), Field.Store.YES,
                              Field.Index.UN_TOKENIZED));
            doc.Add(new Field(MemberUtil<Article>.MemberName(it => it.Slug),
                              StringExtensions.IsNullOrEmpty(entity.Slug) ? " " : entity.Slug, Field.Store.YES,
                              Field.Index.UN_TOKENIZED));
            doc.Add(new Field(MemberUtil<Article>.MemberName(it => it.Title), StringExtensions.IsNullOrEmpty(entity.Title) ? " " : entity.Title, Field.Store.YES,
                              Field.Index.TOKENIZED, Field.TermVector.YES));

            doc.Add(new Field(MemberUtil<Article>.MemberName(it => it.Text), StringExtensions.IsNullOrEmpty(entity.Text) ? " " : entity.Text, Field.Store.YES,
                              Field.Index.TOKENIZED, Field.TermVector.YES));
            doc.Add(new Field(MemberUtil<Article>.MemberName(it => it.Created),
                              DateTools.DateToString(entity.Created, DateTools.Resolution.DAY), Field.Store.YES,
                              Field.Index.NO));
            doc.Add(new Field(MemberUtil<Article>.MemberName(it => it.Publish),
                              DateTools.DateToString(entity.Publish, DateTools.Resolution.DAY), Field.Store.YES,
                              Field.Index.NO));
            return doc;
        }


        #endregion

        /// <summary>
        /// Opens one builder for the whole run and disposes it in finally; both queries are
        /// materialized with ToList before their documents are added, questions first.
        /// </summary>
        public void ReBuildAll()
        {
            lock (lock_object)
            {
                // Directory here is System.IO.Directory, and the delete is recursive.
                if (Directory.Exists(ConstantIdentifiers.LUCENE_INDEXING_FOLDER_QUESTION))
                    Directory.Delete(ConstantIdentifiers.LUCENE_INDEXING_FOLDER_QUESTION, true);
                var questions = _Repository.Query<Question>();
                _IndexBuilder = new LuceneIndexBuilder(ConstantIdentifiers.LUCENE_INDEXING_FOLDER_QUESTION, true);
                try
                {
                    questions.ToList().ForEach(it => _IndexBuilder.AddDocument(GetDocument(it)));
                    var answers = _Repository.Query<QuestionReply>();
                    answers.ToList().ForEach(it => _IndexBuilder.AddDocument(GetDocument(it)));
                }
                finally
                {
                    _IndexBuilder.Dispose();
                }
            }
        }
        
    }
}
