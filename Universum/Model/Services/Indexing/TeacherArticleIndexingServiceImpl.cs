/*
 * Keeps a Lucene full-text index of page articles in step with the repository and searches it.
 * Each add, remove or update opens a fresh index builder, applies one change and disposes it in a
 * finally block, all under one static lock shared by every instance. A search opens and closes a
 * searcher under that lock, then loads each hit of the requested page from the repository outside
 * it. ReBuildAll deletes the index folder and adds every stored article again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using Universum.Model.Domain.Classes;
using Universum.Infrastructure.Utils;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Configuration;


namespace Universum.Model.Services.Indexing
{
    /// <summary>
    /// <see cref="ITeacherArticleIndexingService"/>: the full-text index of teacher articles (page
    /// articles, lab works among them), kept in its own folder.
    /// </summary>
    public class TeacherArticleIndexingServiceImpl : ITeacherArticleIndexingService
    {
        /// <summary>
        /// Holds an open builder only between StartBuilder (or ReBuildAll) and its disposal;
        /// CloseBuilder disposes it and sets it back to null.
        /// </summary>
        private LuceneIndexBuilder _IndexBuilder = null;
        /// <summary>
        /// Holds an open searcher only between StartSearcher and CloseSearcher, which disposes it
        /// and sets it back to null.
        /// </summary>
        private LuceneSearchIndex _IndexSearch = null;
        private IRepository _Repository = null;

        public TeacherArticleIndexingServiceImpl(IRepository repository)
        {
            _Repository = repository;
        }

        private void StartSearcher()
        {
            _IndexSearch = new LuceneSearchIndex(ConstantIdentifiers.LUCENE_INDEXING_FOLDER_TEACHER_ARTICLE);
        }

        private void StartBuilder()
        {
            // The second argument is false here, while ReBuildAll passes true right after deleting
            // the folder.
            _IndexBuilder = new LuceneIndexBuilder(ConstantIdentifiers.LUCENE_INDEXING_FOLDER_TEACHER_ARTICLE, false);
        }

        private void CloseBuilder()
        {
            // Needs a prior StartBuilder, since a null field would throw here.
            _IndexBuilder.Dispose();
            _IndexBuilder = null;
        }

        private void CloseSearcher()
        {
            _IndexSearch.Dispose();
            _IndexSearch = null;
        }

        public void Add(PageArticle entity)
        {
            // Opening, writing and closing all happen under the lock, so two writers never hold
            // builders on the folder at the same time.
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

        /// <summary>
        /// ID and Slug are untokenized so they match exactly; Title and Text are tokenized with
        /// term vectors for full-text search; dates are stored at day resolution but not indexed.
        /// Empty Slug, Title and Text are stored as a single space, since a field needs a value.
        /// </summary>
        private Document GetDocument(PageArticle entity)
        {
            Document doc = new Document();

            // Field names come from the PageArticle property names, and Find reads the ID back
            // with the same MemberName call, so both must stay in step.
            doc.Add(new Field(MemberUtil<PageArticle>.MemberName(it => it.ID),
                              entity.ID.ToString(),
                              Field.Store.YES, Field.Index.UN_TOKENIZED));

            doc.Add(new Field(MemberUtil<PageArticle>.MemberName(it => it.Slug),
                              StringExtensions.IsNullOrEmpty(entity.Slug) ? " " : entity.Slug,
                              Field.Store.YES, Field.Index.UN_TOKENIZED));

            doc.Add(new Field(MemberUtil<PageArticle>.MemberName(it => it.Title),
                              StringExtensions.IsNullOrEmpty(entity.Title) ? " " : entity.Title,
                              Field.Store.YES,
                              Field.Index.TOKENIZED,
                              Field.TermVector.YES));

            doc.Add(new Field(MemberUtil<PageArticle>.MemberName(it => it.Text),
                              StringExtensions.IsNullOrEmpty(entity.Text) ? " " : entity.Text,
                              Field.Store.YES,
                              Field.Index.TOKENIZED,
                              Field.TermVector.YES));

            doc.Add(new Field(MemberUtil<PageArticle>.MemberName(it => it.Created),
                              DateTools.DateToString(entity.Created, DateTools.Resolution.DAY),
                              Field.Store.YES, Field.Index.NO));

            doc.Add(new Field(MemberUtil<PageArticle>.MemberName(it => it.Publish),
                              DateTools.DateToString(entity.Publish, DateTools.Resolution.DAY),
                              Field.Store.YES, Field.Index.NO));

            return doc;
        }

        public void Remove(PageArticle entity)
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

        public void Update(PageArticle entity)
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
        /// pageIndex is zero-based. Hits whose article no longer loads are taken out of the index
        /// and left out of the page, so a page can come back shorter than pageSize.
        /// </summary>
        public List<PageArticle> Find(string query, int pageIndex, int pageSize)
        {
            List<PageArticle> results = new List<PageArticle>();
            Hits hits = null;

            // Only the search itself runs under the lock; loading the hits from the repository
            // below happens outside it.
            lock (lock_object)
            {
                StartSearcher();
                hits = _IndexSearch.Find(query, null);
                CloseSearcher();
            }

            if ((hits != null) && (hits.Length() > 0))
            {
                // Paging example: pageIndex 2 and pageSize 10 give the range 20 to 30; with 25
                // hits the end is cut to 25, so hits 20 to 24 are read. A start beyond the hit
                // count reads nothing and returns an empty list.
                int endIndex = (pageIndex + 1) * pageSize;
                if (!(hits.Length() > endIndex)) endIndex = hits.Length();

                for (int i = (pageIndex * pageSize); i < endIndex; i++)
                {
                    // The ID field was written by GetDocument as entity.ID.ToString(), so it
                    // parses back into the Guid of the article.
                    PageArticle article = _Repository.Load<PageArticle>(new System.Guid(hits.Doc(i).Get(MemberUtil<PageArticle>.MemberName(it => it.ID))));

                    if (article == null)
                    {
                        // A builder is opened just for this one removal and closed right after,
                        // under the same lock as the other writes.
                        lock (lock_object)
                        {
                            StartBuilder();
                            _IndexBuilder.RemoveDocument(hits.Doc(i));
                            CloseBuilder();
                        }
                    }
                    else
                    {
                        results.Add(article);
                    }
                }
            }

            return results;
        }

        public void ReBuildAll()
        {
            lock (lock_object)
            {
                // Deleting the folder first means documents of articles no longer stored cannot
                // survive the rebuild.
                if (System.IO.Directory.Exists(ConstantIdentifiers.LUCENE_INDEXING_FOLDER_TEACHER_ARTICLE)) System.IO.Directory.Delete(ConstantIdentifiers.LUCENE_INDEXING_FOLDER_TEACHER_ARTICLE, true);
                IQueryable<PageArticle> articles = _Repository.Query<PageArticle>();

                _IndexBuilder = new LuceneIndexBuilder(ConstantIdentifiers.LUCENE_INDEXING_FOLDER_TEACHER_ARTICLE, true);
                try
                {
                    // ToList reads every article from the repository before any document is added.
                    articles.ToList().ForEach(it => _IndexBuilder.AddDocument(GetDocument(it)));
                }
                finally
                {
                    _IndexBuilder.Dispose();
                }
            }
        }

        /// <summary>
        /// Static, so every instance serialises access to the one teacher-article index folder.
        /// </summary>
        private static readonly object lock_object = new object();
    }
}
