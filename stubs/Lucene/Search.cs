// Stand-in for the Lucene.Net 2.x Search API used by the site (Query, BooleanQuery, BooleanClause,
// TermQuery, Filter, QueryFilter, IndexSearcher, Hits); hands on to Lucene.Net 4.8. Hits holds the
// found documents' stored fields, so it stays readable after the directory is closed.
extern alias LN48;

using System;
using System.Collections.Generic;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Ln = LN48::Lucene.Net;
using Directory = Lucene.Net.Store.Directory;

namespace Lucene.Net.Search
{
    public class Query
    {
        internal Ln.Search.Query Inner { get; private set; }

        internal Query(Ln.Search.Query inner)
        {
            Inner = inner;
        }
    }

    public class BooleanClause
    {
        public enum Occur
        {
            MUST
        }

        internal static Ln.Search.Occur ToLucene(Occur occur)
        {
            switch (occur)
            {
                case Occur.MUST:
                    return Ln.Search.Occur.MUST;
                default:
                    throw new NotSupportedException("BooleanClause.Occur." + occur);
            }
        }
    }

    public class BooleanQuery : Query
    {
        public BooleanQuery()
            : base(new Ln.Search.BooleanQuery())
        {
        }

        public void Add(Query query, BooleanClause.Occur occur)
        {
            if (query == null) throw new ArgumentNullException(nameof(query));
            ((Ln.Search.BooleanQuery)Inner).Add(query.Inner, BooleanClause.ToLucene(occur));
        }
    }

    public class TermQuery : Query
    {
        public TermQuery(Term term)
            : base(new Ln.Search.TermQuery(term.ToLucene()))
        {
        }
    }

    public abstract class Filter
    {
        internal Ln.Search.Filter Inner { get; private set; }

        internal Filter(Ln.Search.Filter inner)
        {
            Inner = inner;
        }
    }

    /// <summary>Keeps only the documents that match the query.</summary>
    public class QueryFilter : Filter
    {
        /// <summary>
        /// The query is wrapped with no caching, so it is evaluated again on each search, whereas
        /// Lucene.Net 2.x QueryFilter cached its result per reader.
        /// </summary>
        public QueryFilter(Query query)
            : base(new Ln.Search.QueryWrapperFilter(query.Inner))
        {
        }
    }

    public class IndexSearcher
    {
        private readonly Ln.Index.DirectoryReader _reader;

        /// <summary>Opens a reader on the index as last committed; Close releases it.</summary>
        public IndexSearcher(Directory directory)
        {
            if (directory == null) throw new ArgumentNullException(nameof(directory));
            _reader = Ln.Index.DirectoryReader.Open(directory.Inner);
        }

        public Hits Search(Query query)
        {
            return Search(query, null);
        }

        /// <summary>All matches, best first.</summary>
        public Hits Search(Query query, Filter filter)
        {
            if (query == null) throw new ArgumentNullException(nameof(query));
            var searcher = new Ln.Search.IndexSearcher(_reader);
            // Every match is fetched and its stored fields are read here, before returning,
            // whereas Lucene.Net 2.x Hits loaded documents on demand; the cost grows with the
            // number of matches.
            Ln.Search.TopDocs top = searcher.Search(query.Inner, filter == null ? null : filter.Inner, Math.Max(1, _reader.MaxDoc));
            var documents = new List<Document>(top.ScoreDocs.Length);
            foreach (Ln.Search.ScoreDoc hit in top.ScoreDocs)
                documents.Add(Document.FromLucene(searcher.Doc(hit.Doc)));
            return new Hits(documents);
        }

        public void Close()
        {
            _reader.Dispose();
        }
    }

    public class Hits
    {
        private readonly List<Document> _documents;

        internal Hits(List<Document> documents)
        {
            _documents = documents;
        }

        public int Length()
        {
            return _documents.Count;
        }

        public Document Doc(int n)
        {
            return _documents[n];
        }
    }
}
