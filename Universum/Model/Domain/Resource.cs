/*
 * Holds the descriptive data of a stored file: its content length, content type, storage path,
 * owner and file name, exposed as plain get/set properties with no validation.
 */
namespace Universum.Model.Domain
{
	public class Resource : DomainEntity
	{
		int contentLength;
		public int ContentLength { get { return contentLength; } set { contentLength = value; } }
		
		string contentType;
		public string ContentType { get { return contentType; } set { contentType = value; } }

		string path;
		public string Path { get { return path; } set { path = value; } }
		
		string owner;
		public string Owner { get { return owner; } set { owner = value; } }
		
		string fileName;
		public string FileName { get { return fileName; } set { fileName = value; } }
	}
}
