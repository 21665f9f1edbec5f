/*
 * Pairs a Resource with a Stream of its content as one value; it neither reads nor disposes the
 * stream.
 */
using System.IO;
using Universum.Model.Domain;

namespace Universum.Domain
{
	public class ResourceStreamContentDecorator
	{
		public Stream Content { get; private set; }
		public Resource Resource { get; private set; }

		public ResourceStreamContentDecorator(Resource resource, Stream content)
		{
			Content = content;
			this.Resource = resource;
		}
	}
}
