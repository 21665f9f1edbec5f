/*
 * Keeps a Lucene index of blog articles, stored in a fixed folder, in step with the repository and
 * searches it. Add, Remove and Update each open a builder, apply one document change and dispose
 * of the builder in a finally block. All of this happens under one static lock, so no two
 * operations on any instance touch the folder at once. Find runs the query under the lock, pages
 * through the hits and loads each article from the repository. It also removes hits whose article
 * no longer loads. ReBuildAll deletes the folder and indexes every article again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using Universum.Model.Domain.Blogs;
using Universum.Infrastructure.Utils;
using Universum.Infrastructure.Persistence;
using Universum.Infrastructure.Configuration;


namespace Universum.Model.Services.Indexing
{
    /// <summary>
    /// <see cref="IBlogArticleIndexingService"/>
    /// </summary>
    public class BlogArticleIndexingServiceImpl : IBlogArticleIndexingService
    {
        /// <summary>
        /// Both Lucene handles are created at the start of an operation and disposed of at its end,
        /// inside the lock; between operations they are null.
        /// </summary>
        private LuceneIndexBuilder _IndexBuilder = null;
        private LuceneSearchIndex _IndexSearch = null;
        private IRepository _Repository = null;

        public BlogArticleIndexingServiceImpl(IRepository repository)
        {
            _Repository = repository;
        }

        private void StartSearcher()
        {
            // Find is the only caller, and it closes the searcher right after the query.
            _IndexSearch = new LuceneSearchIndex(ConstantIdentifiers.LUCENE_INDEXING_FOLDER_BLOG);
        }

        private void StartBuilder()
        {
            // ReBuildAll builds its own instance with true after deleting the folder; every other
            // write uses this one.
            _IndexBuilder = new LuceneIndexBuilder(ConstantIdentifiers.LUCENE_INDEXING_FOLDER_BLOG, false);
        }

        private void CloseBuilder()
        {
            _IndexBuilder.Dispose();
            _IndexBuilder = null;
        }

        private void CloseSearcher()
        {
            _IndexSearch.Dispose();
            _IndexSearch = null;
        }

        /// <summary>
        /// The lock spans the whole open, write and dispose cycle, and the finally block disposes
        /// of the builder even when AddDocument throws.
        /// </summary>
        public void Add(BlogArticle entity)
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

        /// <summary>
        /// ID and Slug are stored untokenized, so each is indexed as one whole value. Title and
        /// Text are tokenized with term vectors for full-text search. Created and Publish are
        /// stored as day-resolution strings but not indexed, so they can be read from a hit but not
        /// searched.
        /// </summary>
        private Document GetDocument(BlogArticle entity)
        {
            Document doc = new Document();

            // The field name comes from MemberUtil, the same expression Find uses to read the ID
            // back from a hit.
            doc.Add(new Field(MemberUtil<BlogArticle>.MemberName(it => it.ID),
                              entity.ID.ToString(),
                              Field.Store.YES, Field.Index.UN_TOKENIZED));

            doc.Add(new Field(MemberUtil<BlogArticle>.MemberName(it => it.Slug),
                              entity.Slug,
                              Field.Store.YES, Field.Index.UN_TOKENIZED));

            doc.Add(new Field(MemberUtil<BlogArticle>.MemberName(it => it.Title),
                              entity.Title,
                              Field.Store.YES,
                              Field.Index.TOKENIZED,
                              Field.TermVector.YES));

            doc.Add(new Field(MemberUtil<BlogArticle>.MemberName(it => it.Text),
                              entity.Text,
                              Field.Store.YES,
                              Field.Index.TOKENIZED,
                              Field.TermVector.YES));

            doc.Add(new Field(MemberUtil<BlogArticle>.MemberName(it => it.Created),
                              DateTools.DateToString(entity.Created, DateTools.Resolution.DAY),
                              Field.Store.YES, Field.Index.NO));

            doc.Add(new Field(MemberUtil<BlogArticle>.MemberName(it => it.Publish),
                              DateTools.DateToString(entity.Publish, DateTools.Resolution.DAY),
                              Field.Store.YES, Field.Index.NO));

            return doc;
        }

        /// <summary>
        /// Uses the same locked open, change and dispose pattern as Add, building a full document
        /// from the entity.
        /// </summary>
        public void Remove(BlogArticle entity)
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

        /// <summary>
        /// Follows the same pattern as Add and Remove, passing a freshly built document to the
        /// builder.
        /// </summary>
        public void Update(BlogArticle entity)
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
        /// pageIndex is zero-based. For example, pageIndex 2 and pageSize 10 give the range 20 to
        /// 30. With 25 hits the end is clipped to 25, so five hits are read. A start past the last
        /// hit gives an empty list. A page can also come back short because hits with no article
        /// are dropped.
        /// </summary>
        public List<BlogArticle> Find(string query, int pageIndex, int pageSize)
        {
            List<BlogArticle> results = new List<BlogArticle>();
            Hits hits = null;

            lock (lock_object)
            {
                StartSearcher();
                hits = _IndexSearch.Find(query, null);
                CloseSearcher();
            }

            // A null or empty hit set skips straight to returning the empty list.
            if ((hits != null) && (hits.Length() > 0))
            {
                int startIndex = pageIndex * pageSize;
                int endIndex = (pageIndex + 1) * pageSize;
                if (!(hits.Length() > endIndex)) endIndex = hits.Length();

                for (int i = startIndex; i < endIndex; i++)
                {
                    // The stored ID string is parsed back into a Guid, and a null from Load marks
                    // a stale index entry.
                    BlogArticle blogArticle = _Repository.Load<BlogArticle>(new System.Guid(hits.Doc(i).Get(MemberUtil<BlogArticle>.MemberName(it => it.ID))));

                    // Check, if the article to the current index is valid
                    if (blogArticle == null)
                    {
                        // The search lock was released after the query, so the lock is taken again
                        // for each stale hit and that document is removed.
                        lock (lock_object)
                        {
                            StartBuilder();
                            _IndexBuilder.RemoveDocument(hits.Doc(i));
                            CloseBuilder();
                        }
                    }
                    else
                    {
                        results.Add(blogArticle);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// The whole rebuild runs under the lock: it deletes the folder recursively, materialises
        /// all repository articles, then adds one document per article.
        /// </summary>
        public void ReBuildAll()
        {
            lock (lock_object)
            {
                if (System.IO.Directory.Exists(ConstantIdentifiers.LUCENE_INDEXING_FOLDER_BLOG)) System.IO.Directory.Delete(ConstantIdentifiers.LUCENE_INDEXING_FOLDER_BLOG, true);
                IQueryable<BlogArticle> blogArticles = _Repository.Query<BlogArticle>();

                _IndexBuilder = new LuceneIndexBuilder(ConstantIdentifiers.LUCENE_INDEXING_FOLDER_BLOG, true);
                try
                {
                    blogArticles.ToList().ForEach(it => _IndexBuilder.AddDocument(GetDocument(it)));
                }
                finally
                {
                    _IndexBuilder.Dispose();
                }
            }
        }

        /// <summary>
        /// The lock is static, so separate service instances still serialise their access to the
        /// shared index folder.
        /// </summary>
        private static readonly object lock_object = new object();
    }
}
