// Stand-in for the Lucene.Net 2.x Store API used by the site (Directory, FSDirectory.GetDirectory,
// RAMDirectory, LockFactory, NoLockFactory); hands on to Lucene.Net 4.8 directories.
extern alias LN48;

using System.IO;
using Ln = LN48::Lucene.Net;

namespace Lucene.Net.Store
{
    public abstract class Directory
    {
        internal Ln.Store.Directory Inner { get; private set; }

        internal Directory(Ln.Store.Directory inner)
        {
            Inner = inner;
        }

        public void Close()
        {
            Inner.Dispose();
        }

        public void SetLockFactory(LockFactory lockFactory)
        {
            Inner.SetLockFactory(lockFactory.Inner);
        }
    }

    public class FSDirectory : Directory
    {
        private FSDirectory(Ln.Store.Directory inner)
            : base(inner)
        {
        }

        /// <summary>The index folder at path (made when first written); a null lock factory means Lucene's default.</summary>
        public static FSDirectory GetDirectory(string path, LockFactory lockFactory)
        {
            var folder = new DirectoryInfo(path);
            return new FSDirectory(lockFactory == null
                ? Ln.Store.FSDirectory.Open(folder)
                : Ln.Store.FSDirectory.Open(folder, lockFactory.Inner));
        }
    }

    public class RAMDirectory : Directory
    {
        public RAMDirectory()
            : base(new Ln.Store.RAMDirectory())
        {
        }
    }

    public abstract class LockFactory
    {
        internal Ln.Store.LockFactory Inner { get; private set; }

        internal LockFactory(Ln.Store.LockFactory inner)
        {
            Inner = inner;
        }
    }

    /// <summary>No locking at all: keeping writers apart is left to the caller.</summary>
    public class NoLockFactory : LockFactory
    {
        public NoLockFactory()
            : base(Ln.Store.NoLockFactory.GetNoLockFactory())
        {
        }
    }
}
