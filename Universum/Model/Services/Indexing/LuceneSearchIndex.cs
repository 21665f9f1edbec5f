/*
 * Runs searches over a Lucene directory: a text query is parsed against the Title and Text fields,
 * optionally narrowed by exact field-value pairs, and executed by a searcher each call opens and
 * closes. The directory is opened from a path with file locking turned off, or handed in, and
 * Dispose closes it in both cases. Every Find overload ends in Find(Query, Filter).
 */
using System;
using System.Collections;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Field=Lucene.Net.Documents.Field;
using Directory=Lucene.Net.Store.Directory;
using Lucene.Net.Search;
using Lucene.Net.QueryParsers;
using Lucene.Net.Store;
using Universum.Model.Domain;

namespace Universum.Model.Services.Indexing
{
    public class LuceneSearchIndex : IDisposable
    {
        private Directory _IndexDirectory;

        public LuceneSearchIndex(string directoryPath)
        {
            _IndexDirectory = FSDirectory.GetDirectory(directoryPath, null);
            // With NoLockFactory, Lucene takes no file locks, so concurrent access must be
            // serialized by callers, as QuestionIndexingServiceImpl does with its static lock.
            _IndexDirectory.SetLockFactory(new NoLockFactory());
        }

        public LuceneSearchIndex(Directory directory)
        {
            _IndexDirectory = directory;
        }


        public Hits Find(string query, Hashtable keywordFilter)
        {
            Hits hits;
            
            var bQuery = new BooleanQuery();
            
            // The same text is parsed once per field and the two parts are combined as optional
            // clauses, so a match in either Title or Text qualifies.
            Query q = MultiFieldQueryParser.Parse(new[] {query, query}, new[] {"Title", "Text"},
                                              new StandardAnalyzer());
            
            bQuery.Add(q, BooleanClause.Occur.MUST);

            // A null or empty table skips filtering entirely rather than building an empty filter.
            if (keywordFilter != null && keywordFilter.Count > 0)
            {
                var queryFilter = BuildQueryFilterFromKeywordFilter(keywordFilter);

                hits = Find(bQuery, queryFilter);
            }
            else
            {
                hits = Find(bQuery);
            }
            return hits;
        }

        public Hits Find(string query)
        {
            return Find(query, null);
        }

        public Hits Find(Query luceneQuery)
        {
            return Find(luceneQuery, null);
        }

        /// <summary>
        /// Opens a new IndexSearcher on every call and closes it once the hits are read. Before
        /// anything is indexed, it searches an empty index in memory.
        /// </summary>
        public Hits Find(Query luceneQuery, Filter filter)
        {
            Directory directory = _IndexDirectory;
            if (!IndexReader.IndexExists(directory))
            {
                directory = new RAMDirectory();
                // IndexSearcher cannot open a directory with no index, so an empty one is created
                // in memory and its writer closed before searching it.
                new IndexWriter(directory, new StandardAnalyzer(), true).Close();
            }
            IndexSearcher searcher = new IndexSearcher(directory);
            try
            {
                if (filter != null)
                {
                    return searcher.Search(luceneQuery, filter);
                }
                else
                    return searcher.Search(luceneQuery);
            }
            finally
            {
                searcher.Close();
            }
        }

        /// <summary>
        /// Each entry becomes a required exact TermQuery, so a document must match every pair;
        /// values are not analyzed, so {"Slug": "intro"} keeps only documents whose Slug term is
        /// exactly "intro".
        /// </summary>
        private QueryFilter BuildQueryFilterFromKeywordFilter(Hashtable keywordFilter)
        {
            BooleanQuery query = new BooleanQuery();

            foreach (DictionaryEntry dictionaryEntry in keywordFilter)
            {
                var field = dictionaryEntry.Key.ToString();
                var value = dictionaryEntry.Value.ToString();
                query.Add(new TermQuery(new Term(field, value)),BooleanClause.Occur.MUST);
            }
            return new QueryFilter(query);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Close();
        }

        private void Close()
        {
            // The directory is closed even when it was passed in, so the caller gives up ownership
            // to this instance.
            _IndexDirectory.Close();
        }

        #endregion
    }
}
