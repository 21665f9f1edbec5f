using System.IO;

namespace Universum.Model.Domain
{
    /// <summary>
    /// Represent a resource file stream and associated metadata. 
    /// </summary>
    public class ResourceStreamContentDecorator
    {
        /// <summary>
        /// Both values are fixed once constructed, and the stream is held exactly as it was passed
        /// in.
        /// </summary>
        public Stream Content { get; private set; }
        public Resource Resource { get; private set; }

        public ResourceStreamContentDecorator(Resource resource, Stream content)
        {
            Content = content;
            Resource = resource;
        }
    }
}
