// Stand-in for the Lucene.Net 2.x Index API used by the site (Term, IndexWriter, IndexReader,
// TermDocs); hands on to Lucene.Net 4.8, where a reader that deletes documents does so through an
// IndexWriter it opens at the first delete.
extern alias LN48;

using System;
using System.Collections.Generic;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Ln = LN48::Lucene.Net;
using Directory = Lucene.Net.Store.Directory;

namespace Lucene.Net.Index
{
    public class Term
    {
        public Term(string field, string text)
        {
            if (field == null) throw new ArgumentNullException(nameof(field));
            if (text == null) throw new ArgumentNullException(nameof(text));
            Field = field;
            Text = text;
        }

        internal string Field { get; private set; }

        internal string Text { get; private set; }

        internal Ln.Index.Term ToLucene()
        {
            return new Ln.Index.Term(Field, Text);
        }
    }

    public class IndexWriter
    {
        private readonly Ln.Index.IndexWriter _inner;

        /// <summary>create: start a new, empty index; otherwise add to the one in the directory.</summary>
        public IndexWriter(Directory directory, Analyzer analyzer, bool create)
        {
            if (directory == null) throw new ArgumentNullException(nameof(directory));
            if (analyzer == null) throw new ArgumentNullException(nameof(analyzer));
            var config = new Ln.Index.IndexWriterConfig(Ln.Util.LuceneVersion.LUCENE_48, analyzer.Inner)
            {
                OpenMode = create ? Ln.Index.OpenMode.CREATE : Ln.Index.OpenMode.APPEND
            };
            _inner = new Ln.Index.IndexWriter(directory.Inner, config);
        }

        public void AddDocument(Document document)
        {
            _inner.AddDocument(document.ToLucene());
        }

        /// <summary>Commits, so readers and searchers opened afterwards see the added documents.</summary>
        public void Flush(bool triggerMerges, bool flushStores)
        {
            _inner.Commit();
        }

        /// <summary>Merges the index down to one segment.</summary>
        public void Optimize()
        {
            _inner.ForceMerge(1);
        }

        /// <summary>Commits and releases the directory's write lock.</summary>
        public void Close()
        {
            _inner.Dispose();
        }

        /// <summary>Documents in the index including those not yet committed (deletions not subtracted).</summary>
        public int DocCount()
        {
            return _inner.MaxDoc;
        }
    }

    public class IndexReader
    {
        private readonly Directory _directory;
        private readonly Ln.Index.DirectoryReader _reader;
        private readonly Ln.Util.IBits _liveDocs;
        private readonly HashSet<int> _deleted = new HashSet<int>();
        private Ln.Index.IndexWriter _writer;
        private Ln.Index.DirectoryReader _writerReader;

        private IndexReader(Directory directory)
        {
            _directory = directory;
            _reader = Ln.Index.DirectoryReader.Open(directory.Inner);
            _liveDocs = Ln.Index.MultiFields.GetLiveDocs(_reader);
        }

        public static bool IndexExists(Directory directory)
        {
            return Ln.Index.DirectoryReader.IndexExists(directory.Inner);
        }

        public static IndexReader Open(Directory directory)
        {
            if (directory == null) throw new ArgumentNullException(nameof(directory));
            return new IndexReader(directory);
        }

        /// <summary>The documents that hold the term, less those deleted.</summary>
        public TermDocs TermDocs(Term term)
        {
            Ln.Index.DocsEnum docs = Ln.Index.MultiFields.GetTermDocsEnum(
                _reader, _liveDocs, term.Field, new Ln.Util.BytesRef(term.Text));
            return new TermDocs(docs, _deleted);
        }

        /// <summary>
        /// Deletes by document number. The first delete opens an IndexWriter on the directory (taking
        /// its write lock); the deletes are written by Commit or Close.
        /// </summary>
        public void DeleteDocument(int docNum)
        {
            if (docNum < 0 || docNum >= _reader.MaxDoc) throw new ArgumentOutOfRangeException(nameof(docNum));
            if (_deleted.Contains(docNum) || (_liveDocs != null && !_liveDocs.Get(docNum))) return;

            if (_writer == null)
            {
                var config = new Ln.Index.IndexWriterConfig(Ln.Util.LuceneVersion.LUCENE_48, null)
                {
                    OpenMode = Ln.Index.OpenMode.APPEND
                };
                var writer = new Ln.Index.IndexWriter(_directory.Inner, config);
                // Document numbers are those of this reader's commit: refuse if another writer has
                // committed since it was opened.
                if (!_reader.IsCurrent())
                {
                    writer.Dispose();
                    throw new InvalidOperationException("The index changed since this reader was opened; open a new reader to delete.");
                }
                _writer = writer;
                _writerReader = Ln.Index.DirectoryReader.Open(_writer, false);
            }

            if (!_writer.TryDeleteDocument(_writerReader, docNum))
                throw new InvalidOperationException("Document " + docNum + " could not be deleted.");
            _deleted.Add(docNum);
        }

        public void Commit()
        {
            if (_writer != null) _writer.Commit();
        }

        /// <summary>Commits any deletes and releases the write lock.</summary>
        public void Close()
        {
            if (_writer != null)
            {
                _writerReader.Dispose();
                _writer.Dispose();
                _writer = null;
            }
            _reader.Dispose();
        }

        /// <summary>Documents in the index, less those deleted (also by this reader).</summary>
        public int NumDocs()
        {
            return _reader.NumDocs - _deleted.Count;
        }
    }

    public class TermDocs
    {
        private readonly Ln.Index.DocsEnum _docs;
        private readonly HashSet<int> _deleted;

        internal TermDocs(Ln.Index.DocsEnum docs, HashSet<int> deleted)
        {
            _docs = docs;
            _deleted = deleted;
        }

        /// <summary>Moves to the next document; false when there is none.</summary>
        public bool Next()
        {
            if (_docs == null) return false;
            int doc;
            do
            {
                doc = _docs.NextDoc();
            } while (doc != Ln.Search.DocIdSetIterator.NO_MORE_DOCS && _deleted.Contains(doc));
            return doc != Ln.Search.DocIdSetIterator.NO_MORE_DOCS;
        }

        /// <summary>The current document's number.</summary>
        public int Doc()
        {
            return _docs.DocID;
        }
    }
}
