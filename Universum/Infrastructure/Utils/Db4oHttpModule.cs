using System.Web;
using Db4objects.Db4o;
using Universum.Infrastructure.Configuration;

namespace Universum.Infrastructure.Utils
{
    /// <summary>
    /// Holds the one db4o container of the application, opened on the configured database file at
    /// first use and closed when the application ends.
    /// </summary>
    public class Db4oHttpModule : IHttpModule
    {
        private static readonly object padlock = new object();
        private static IObjectContainer client;

        public static IObjectContainer Client
        {
            get
            {
                lock (padlock)
                {
                    if (client == null || client.Ext().IsClosed())
                    {
                        var configuration = Db4oEmbedded.NewConfiguration();
                        // Lists held by stored entities (votes, offensive marks) are stored with them.
                        configuration.Common.UpdateDepth = int.MaxValue;
                        client = Db4oEmbedded.OpenFile(configuration, ConstantIdentifiers.DB4O_FILE_NAME);
                    }
                    return client;
                }
            }
        }

        public void Init(HttpApplication context)
        {
        }

        public void Dispose()
        {
            lock (padlock)
            {
                if (client != null) client.Close();
                client = null;
            }
        }
    }
}
