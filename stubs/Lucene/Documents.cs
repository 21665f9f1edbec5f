// Stand-in for the Lucene.Net 2.x Documents API used by the site (Document, Field with its Store,
// Index and TermVector options, DateTools); turned into Lucene.Net 4.8 documents when indexed.
extern alias LN48;

using System;
using System.Collections.Generic;
using Ln = LN48::Lucene.Net;

namespace Lucene.Net.Documents
{
    public class Document
    {
        private readonly List<Field> _fields = new List<Field>();

        public void Add(Field field)
        {
            if (field == null) throw new ArgumentNullException(nameof(field));
            _fields.Add(field);
        }

        /// <summary>The value of the first field of that name, or null.</summary>
        public string Get(string name)
        {
            foreach (Field field in _fields)
                if (field.Name == name) return field.Value;
            return null;
        }

        public int GetFieldsCount()
        {
            return _fields.Count;
        }

        internal Ln.Documents.Document ToLucene()
        {
            var document = new Ln.Documents.Document();
            foreach (Field field in _fields) document.Add(field.ToLucene());
            return document;
        }

        /// <summary>The stored fields of a found document.</summary>
        internal static Document FromLucene(Ln.Documents.Document stored)
        {
            var document = new Document();
            foreach (Ln.Index.IIndexableField field in stored.Fields)
                document.Add(new Field(field.Name, field.GetStringValue(), Field.Store.YES, Field.Index.NO));
            return document;
        }
    }

    public class Field
    {
        public enum Store
        {
            YES
        }

        public enum Index
        {
            /// <summary>Stored only, not searchable.</summary>
            NO,
            /// <summary>Searchable text, split into words by the analyzer.</summary>
            TOKENIZED,
            /// <summary>Searchable as one whole term.</summary>
            UN_TOKENIZED
        }

        public enum TermVector
        {
            YES
        }

        private readonly Store _store;
        private readonly Index _index;
        private readonly bool _termVector;

        public Field(string name, string value, Store store, Index index)
            : this(name, value, store, index, false)
        {
        }

        public Field(string name, string value, Store store, Index index, TermVector termVector)
            : this(name, value, store, index, termVector == TermVector.YES)
        {
        }

        private Field(string name, string value, Store store, Index index, bool termVector)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));
            if (value == null) throw new ArgumentNullException(nameof(value));
            Name = name;
            Value = value;
            _store = store;
            _index = index;
            _termVector = termVector;
        }

        internal string Name { get; private set; }

        internal string Value { get; private set; }

        internal Ln.Documents.Field ToLucene()
        {
            // A term vector requested on an Index.NO field is silently dropped here, whereas
            // Lucene.Net 2.x rejects that combination with an argument exception in the Field
            // constructor.
            var type = new Ln.Documents.FieldType
            {
                IsStored = _store == Store.YES,
                IsIndexed = _index != Index.NO,
                IsTokenized = _index == Index.TOKENIZED,
                StoreTermVectors = _termVector && _index != Index.NO
            };
            // Here UN_TOKENIZED also omits norms and term frequencies, whereas Lucene.Net 2.x kept
            // both for it (omitting norms was NO_NORMS), so scores on such fields can differ.
            if (_index == Index.UN_TOKENIZED)
            {
                type.OmitNorms = true;
                type.IndexOptions = Ln.Index.IndexOptions.DOCS_ONLY;
            }
            type.Freeze();
            return new Ln.Documents.Field(Name, Value, type);
        }
    }

    public static class DateTools
    {
        public enum Resolution
        {
            DAY
        }

        /// <summary>The date as yyyyMMdd text of its UTC day, as Lucene.Net 4.8 writes it.</summary>
        public static string DateToString(DateTime date, Resolution resolution)
        {
            switch (resolution)
            {
                case Resolution.DAY:
                    return Ln.Documents.DateTools.DateToString(date, Ln.Documents.DateResolution.DAY);
                default:
                    throw new NotSupportedException("DateTools.Resolution." + resolution);
            }
        }
    }
}
