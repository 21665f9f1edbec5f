// Stand-in for the Lucene.Net 2.x MultiFieldQueryParser.Parse(queries, fields, analyzer) used by the
// site; hands on to Lucene.Net 4.8's classic query parser (words joined by OR).
extern alias LN48;

using System;
using Lucene.Net.Analysis;
using Lucene.Net.Search;
using Ln = LN48::Lucene.Net;

namespace Lucene.Net.QueryParsers
{
    public static class MultiFieldQueryParser
    {
        /// <summary>queries[i] is parsed against fields[i]; a document matching any of them is found.</summary>
        public static Query Parse(string[] queries, string[] fields, Analyzer analyzer)
        {
            if (analyzer == null) throw new ArgumentNullException(nameof(analyzer));
            return new Query(Ln.QueryParsers.Classic.MultiFieldQueryParser.Parse(
                Ln.Util.LuceneVersion.LUCENE_48, queries, fields, analyzer.Inner));
        }
    }
}
