
/*
 * Stores one username string for a view, exposed through a property that reads and writes its
 * backing field.
 */
namespace Universum.Views
{
        public class UniversumViewModel
        {
                private string username;
                public string Username
                {
                        get
                        {
                          return username;
                        }
                        set
                        {
                                // Any value, including null or empty, is stored unchanged, and
                                // nothing is raised to signal the change.
                                username = value;
                        }
                }
        }
}
