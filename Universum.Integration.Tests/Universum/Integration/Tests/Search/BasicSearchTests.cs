/*
 * Exercises Lucene indexing and search through the application's index builder and search index.
 * Each test gets a fresh in-memory directory and a new builder over it, so documents added in one
 * test never reach another. A helper builds documents with six fields: an ID and a slug matched as
 * whole terms, a tokenized title and text with term vectors, and two stored-only dates at day
 * resolution. The search test flushes the builder before opening a search index on the same
 * directory, and another test opens a search index on an empty temporary folder.
 */
using System;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Universum.Model.Services.Indexing;

namespace Universum.Integration.Tests.Search {

    [TestClass]
    public class BasicSearchTests {
        /// <summary>
        /// Recreated before every test; the tests that add documents read the count back through
        /// its Length.
        /// </summary>
        private LuceneIndexBuilder _IndexBuilder;
        /// <summary>
        /// Shared by the builder and by any search index from GetSearcher, so a search opened on it
        /// reads what the builder wrote.
        /// </summary>
        private RAMDirectory _InMemoryDirectory;

        [TestInitialize]
        public void Init() {
            _InMemoryDirectory = new RAMDirectory();
            _IndexBuilder = new LuceneIndexBuilder(_InMemoryDirectory, false);
        }

        /// <summary>
        /// ID and Slug are indexed as single untokenized terms so they match only exactly. Title
        /// and Text are tokenized and keep term vectors. The two dates are stored as day-resolution
        /// strings but not indexed, so they can be read back but not searched.
        /// </summary>
        private Document GetDocument(Guid id, string slug, string title, string text, DateTime created, DateTime published) {
            Document d = new Document();
            d.Add(new Field("ID", id.ToString(), Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.UN_TOKENIZED));
            d.Add(new Field("Slug", slug, Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.UN_TOKENIZED));
            d.Add(new Field("Title", title, Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.TOKENIZED, Field.TermVector.YES));
            d.Add(new Field("Text", text, Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.TOKENIZED, Field.TermVector.YES));
            d.Add(new Field("Created", DateTools.DateToString(created, DateTools.Resolution.DAY), Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NO));
            d.Add(new Field("Published", DateTools.DateToString(published, DateTools.Resolution.DAY), Lucene.Net.Documents.Field.Store.YES, Lucene.Net.Documents.Field.Index.NO));
            return d;
        }

        [TestMethod]
        public void ShouldGetDocument() {
            //lets create the document
            Document document = GetDocument(new Guid(1, 2, 3, new byte[] { 1, 1, 1, 1, 1, 1, 1, 1 }), "Hello-World", "Hello World!", "This is the hello world text", DateTime.Now, DateTime.Now.AddHours(2));
            // One field per Add call in the helper gives exactly six.
            Assert.AreEqual(document.GetFieldsCount(), 6);
        }

        [TestMethod]
        public void ShouldHaveAValidIndexBuilder() {
            Assert.IsNotNull(_IndexBuilder);
        }

        [TestMethod]
        public void ShouldIndex1Document() {
            // A fresh builder starts empty, so adding one document gives a Length of 1.
            _IndexBuilder.AddDocument(GetDocument(new Guid(1, 2, 3, new byte[] { 1, 1, 1, 1, 1, 1, 1, 1 }), "Hello-World", "Hello World!", "This is the hello world text", DateTime.Now, DateTime.Now.AddHours(2)));
            Assert.AreEqual(1, _IndexBuilder.Length);
        }


        [TestMethod]
        public void ShouldIndex2Document() {

            // The two GUIDs differ only in their last byte, so the ID terms differ and both
            // documents count.
            _IndexBuilder.AddDocument(GetDocument(new Guid(1, 2, 3, new byte[] { 1, 1, 1, 1, 1, 1, 1, 1 }), "Hello-World", "Hello World!", "This is the hello world text", DateTime.Now, DateTime.Now.AddHours(2)));
            _IndexBuilder.AddDocument(GetDocument(new Guid(1, 2, 3, new byte[] { 1, 1, 1, 1, 1, 1, 1, 2 }), "Hello-World-2", "Hello World!", "This is the new hello world text", DateTime.Now, DateTime.Now.AddHours(2)));
            //now it should have 2
            Assert.AreEqual(2, _IndexBuilder.Length);
        }

        [TestMethod]
        public void ShouldRemove1Of2Documents() {
            _IndexBuilder.AddDocument(GetDocument(new Guid(1, 2, 3, new byte[] { 1, 1, 1, 1, 1, 1, 1, 1 }), "Hello-World", "Hello World!", "This is the hello world text", DateTime.Now, DateTime.Now.AddHours(2)));
            _IndexBuilder.AddDocument(GetDocument(new Guid(1, 2, 3, new byte[] { 1, 1, 1, 1, 1, 1, 1, 2 }), "Hello-World-2", "Hello World!", "This is the new hello world text", DateTime.Now, DateTime.Now.AddDays(1)));
            // This document shares only its ID with the second one added. Its slug, title, text
            // and dates are blank or different, yet the count is expected to drop to 1.
            _IndexBuilder.RemoveDocument(GetDocument(new Guid(1, 2, 3, new byte[] { 1, 1, 1, 1, 1, 1, 1, 2 }), "", "", "", DateTime.Today, DateTime.Today));
            Assert.AreEqual(1, _IndexBuilder.Length);
        }

        [TestMethod]
        public void ShouldFindTheTextWeAreInterestedIn() {
            _IndexBuilder.AddDocument(GetDocument(new Guid(10, 2, 3, new byte[] { 2, 2, 2, 2, 2, 2, 2, 3 }), "Ce-este-Joomla", "Ce este Joomla! ?", "Joomla! este un Content Management System (CMS), premiat in nenumarate ocazii, care te ajuta sa construiesti websiteuri si alte puternice aplicatii online. In plus, Joomla! este o solutie Open Source disponibila tuturor, gratuit.", DateTime.Now, DateTime.Now.AddDays(2)));
            _IndexBuilder.AddDocument(GetDocument(new Guid(10, 2, 3, new byte[] { 2, 2, 2, 2, 2, 2, 2, 2 }), "Joomla-in-actiune", "Joomla! in actiune", @"Joomla! este folosita peste tot in lume, ca infrastructura, de la mici pagini personale pana la aplicatii web complexe. Iata cateva modalitati in care oamenii folosesc acest soft:

Websiteuri pentru corporatii sau portaluri web
Comert on-line
Websiteuri pentru firme mici
Websiteuri pentru organizatii non-profit
Aplicatii guvernamentale
Aplicatii intra si exranet pentru corporatii
Websiteuri pentru scoli si biserici
Websiteuri personale sau familiale
Portaluri pentru comunitati on-line
Websiteuri pentru reviste si ziare
... posibilitatile sunt nenumarate!
Joomla! poate fi folosita pentru a administra cu usurinta orice componenta a websiteului, de la adaugarea de continut si imagini, la actualizarea unui catalog cu produse sau sondaje on-line.", DateTime.Now, DateTime.Now.AddDays(3)));
            _IndexBuilder.AddDocument(GetDocument(new Guid(10, 2, 3, new byte[] { 2, 2, 2, 2, 2, 2, 2, 1 }), "Joomla-pentru-utilizatori", "Joomla! pentru utilizatori", @"Pachetul de baza Joomla! este conceput pentru a putea fi instalat cu usurinta, chiar si de non-programatori.Majoritatea oamenilor nu au probleme cu instalarea softului nostru, dar oferim si foarte mult ajutor incepatorilor. Avem o comunitate activa, in crestere, atingand peste 40.000 utilizatori si dezvoltatori prietenosi pe forumul nostru, gata sa va ajute.

Odata Joomla! instalata si functionala, este foarte simplu, chiar si pentru utilizatorul non-tehnic, de a adauga continut, actualizare imagini si administrarea datelor sensibile care ajuta la functionarea optima a organizatiei sau companiei voastre. Oricine avand cunostinte primare de MS Word poate invata cu usurinta sa administreze un site Joomla!.

Printr-o interfata web simpla, veti putea adauga foarte usor stiri, articole sau declaratii de presa, sa administrati pagini cu detaliile angajatilor, oferta de munca, imagini cu produse si sa creati un numar nelimitat de sectiuni sau pagini pe site. Puteti incerca demo-ul nostru aici, pentru a vedea pe viu despre ce este vorba.", DateTime.Now, DateTime.Now.AddDays(4)));
            _IndexBuilder.AddDocument(GetDocument(new Guid(10, 2, 3, new byte[] { 2, 2, 2, 2, 2, 2, 2, 0 }), "Modernizare-Joomla", "Modernizarea Joomla!", @"
Imediat dupa instalare, Joomla! se descurca de minune cu administrarea continutului necesar dezvoltarii site-ului vostru. Pentru multi utilizatori, insa, adevarata putere a Joomla! consta in framework-ul care da posibilitatea miilor de programatori din intreaga lume sa creeze add-onuri si extensii extrem de puternice. Iata doar cateva exemple din sutele de extensii, oferite gratuit prin site-ul nostru:", DateTime.Now, DateTime.Now.AddDays(2)));
            // Called before the searcher is opened on the shared directory; the counts below rely
            // on all four documents being readable there.
            _IndexBuilder.Flush();

            LuceneSearchIndex index = GetSearcher();
            // Every document has Joomla in its title, so all four match.
            Hits found = index.Find("Joomla");
            Assert.AreEqual(4, found.Length());
            // Only the third document, in both title and text, and the fourth, in its text,
            // contain this word.
            found = index.Find("utilizatori");
            Assert.AreEqual(2, found.Length());
            // Three terms give four hits, so the test expects a document to match when it has any
            // one term, and every document has Joomla.
            found = index.Find("folosita gratuit Joomla");
            Assert.AreEqual(4, found.Length());
        }

        [TestMethod]
        public void ShouldFindNothingInAFolderWhereNothingWasIndexedYet() {
            // A new GUID-named path under the temp folder cannot hold an index yet; the test
            // expects zero hits rather than an exception.
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Assert.AreEqual(0, new LuceneSearchIndex(folder).Find("Joomla").Length());
        }

        /// <summary>
        /// Opens a search index over the same in-memory directory that the builder writes to.
        /// </summary>
        private LuceneSearchIndex GetSearcher() {
            return new LuceneSearchIndex(_InMemoryDirectory);
        }
    }

}
