// Stand-in for the Lucene.Net 2.x analyzers used by the site (Analyzer, StandardAnalyzer); hands on
// to Lucene.Net 4.8's StandardAnalyzer (LUCENE_48 rules, English stop words).
extern alias LN48;

using Ln = LN48::Lucene.Net;

namespace Lucene.Net.Analysis
{
    public abstract class Analyzer
    {
        internal Ln.Analysis.Analyzer Inner { get; private set; }

        internal Analyzer(Ln.Analysis.Analyzer inner)
        {
            Inner = inner;
        }
    }
}

namespace Lucene.Net.Analysis.Standard
{
    public class StandardAnalyzer : Analyzer
    {
        public StandardAnalyzer()
            : base(new Ln.Analysis.Standard.StandardAnalyzer(Ln.Util.LuceneVersion.LUCENE_48))
        {
        }
    }
}
