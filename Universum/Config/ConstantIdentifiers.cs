/*
 * Holds shared string settings: a key name, a resource root folder, relative icon image paths and
 * MIME type names, plus an array of the MIME types that count as accepted.
 */
namespace Universum.Config
{
	public static class ConstantIdentifiers
	{
		public static string username_id = "username";
		/// <summary>
		/// A Windows-style absolute path with escaped backslashes, while the icon paths below are
		/// relative with no leading separator.
		/// </summary>
		public static string resources_path = "D:\\Temp";
		public static string folder_icon = "images\\folder_ikon.png";
		public static string zip_icon = "images\\zip_ikon.png";
		public static string image_icon = "images\\image_ikon.png";
		public static string pdf_icon = "images\\pdf_ikon.png";
		public static string word_icon = "images\\word_ikon.png";

		public const string FILETYPE_APPLICATION_PDF = "application/pdf";
		public const string FILETYPE_APPLICATION_MSWORD = "application/msword";
		public const string FILETYPE_IMAGE_JPEG = "image/jpeg";
		public const string FILETYPE_IMAGE_JPG = "image/jpg";
		public const string FILETYPE_IMAGE_GIF = "image/gif";
		public const string FILETYPE_IMAGE_PNG = "image/png";
		public const string FILETYPE_APPLICATION_ZIP = "application/zip";
		public const string FILETYPE_APPLICATION_MSWORD_DOCX = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
		public const string FILETYPE_APPLICATION_RTF = "application/rtf";
		public const string FILETYPE_TEXT_PLAIN = "text/plain";

		/// <summary>
		/// Lists nine of the ten MIME constants above: FILETYPE_IMAGE_PNG is defined but left out,
		/// so checking "image/png" against this array finds no match.
		/// </summary>
		public static string[] accepted_file_types = new string[]
        {
            FILETYPE_APPLICATION_MSWORD, FILETYPE_APPLICATION_MSWORD_DOCX, FILETYPE_APPLICATION_PDF,FILETYPE_APPLICATION_ZIP, 
			FILETYPE_IMAGE_GIF,FILETYPE_IMAGE_JPEG, FILETYPE_IMAGE_JPG, FILETYPE_TEXT_PLAIN,FILETYPE_APPLICATION_RTF
        };
	}
}
