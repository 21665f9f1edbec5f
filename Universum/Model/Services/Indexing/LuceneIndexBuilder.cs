/*
 * Wraps a Lucene index directory and its one IndexWriter, so callers can add, replace, remove and
 * count documents. The constructor opens the writer and creates a fresh index when none exists or
 * when a rebuild is requested. Removal closes the writer and deletes through an IndexReader, and
 * the next AddDocument reopens the writer. Disposing flushes, optimizes and closes the writer,
 * then closes the directory.
 */
using System;

using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Universum.Model.Domain;

namespace Universum.Model.Services.Indexing
{
    using Infrastructure.Utils;

    public class LuceneIndexBuilder : IDisposable
    {
        private Directory _IndexDirectory;
        private IndexWriter _IndexWriter;

        public bool IsClosed { get; private set; }

        public bool IsRebuildingIndex { get; private set; }

        public LuceneIndexBuilder(string directoryPath, bool rebuildIndex)
        {
            _IndexDirectory = FSDirectory.GetDirectory(directoryPath, null);

            IsRebuildingIndex = rebuildIndex;

            InitializeIndexWriter();
        }

        public LuceneIndexBuilder(Directory directory, bool rebuildIndex)
        {
            _IndexDirectory = directory;

            IsRebuildingIndex = rebuildIndex;

            InitializeIndexWriter();
        }

        private void InitializeIndexWriter()
        {
            // With create set to true, any existing index in the directory is replaced, which is
            // what makes a rebuild start empty.
            if (!IndexReader.IndexExists(_IndexDirectory) || IsRebuildingIndex)
            {
                //Get an IndexWriter with the 'create' flag set to true
                _IndexWriter =
                        new IndexWriter(_IndexDirectory, new StandardAnalyzer(), true);

            }
            else
            {
                //Get an IndexWriter with the 'create' flag set to false
                _IndexWriter =
                        new IndexWriter(_IndexDirectory, new StandardAnalyzer(),
                        false);
            }
        }

        #region IDisposable Implementation
        public void Dispose()
        {
            Close();
        }
        #endregion

        void Close()
        {
            // IsClosed guards against closing twice when Dispose is called more than once.
            if (!IsClosed)
            {
                if (_IndexWriter != null)
                {
                    _IndexWriter.Flush(true, true);
                    _IndexWriter.Optimize();
                    _IndexWriter.Close();
                }
                _IndexDirectory.Close();
                IsClosed = true;
            }
        }

        /// <summary>
        /// Makes the documents added so far visible to searchers opened afterwards.
        /// </summary>
        public void Flush()
        {
            _IndexWriter.Flush(true, true);
        }

        public void AddDocument(Document document)
        {
            // The writer is null after RemoveDocument and is reopened here. Since the index now
            // exists and no rebuild is running, it opens without create.
            if (_IndexWriter == null)
                InitializeIndexWriter();

            _IndexWriter.AddDocument(document);
        }

        public void UpdateDocument(Document document)
        {
            // During a rebuild the index started empty, so this method neither removes nor adds
            // the document.
            if (IsRebuildingIndex != true)
            {
                RemoveDocument(document);
                AddDocument(document);
            }
        }

        public void RemoveDocument(Document document)
        {
            if (IsRebuildingIndex != true)
            {
                try
                {
                    // The writer holds the index write lock, so it is closed before an IndexReader
                    // may delete documents.
                    _IndexWriter.Close();
                    _IndexWriter = null;

                    string idFieldName = MemberUtil<DomainEntity>.MemberName(it => it.ID);

                    // Documents are matched on the field named after DomainEntity.ID, using the
                    // value stored in the passed document.
                    Term term = new Term(idFieldName, document.Get(idFieldName));

                    IndexReader reader = IndexReader.Open(_IndexDirectory);
                    TermDocs docs = reader.TermDocs(term);

                    while (docs.Next())
                    {
                        reader.DeleteDocument(docs.Doc());
                    }

                    reader.Commit();
                    reader.Close();
                }
                catch
                {
                }
            }
        }

		public int Length
		{
			get
			{
				// While the writer is open, its DocCount is used. Otherwise a reader is opened
				// just for NumDocs, which leaves out deleted documents.
				if (_IndexWriter != null && !IsClosed)
					return _IndexWriter.DocCount();

				var reader = IndexReader.Open(_IndexDirectory);
				try
				{
					return reader.NumDocs();
				}
				finally
				{
					reader.Close();
				}
			}
		}
    }
}
