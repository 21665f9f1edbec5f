/*
 * Holds the shared role names, accepted upload MIME types, page size, search target names, image
 * paths and file-system locations used across the application. The locations are read once from
 * the path configuration service, resolved through StructureMap, when the class is first
 * initialized. Const values are compiled into their callers, so reading them does not run that
 * initialization.
 */
namespace Universum.Infrastructure.Configuration
{
	using Utils;

	public static class ConstantIdentifiers
	{
		public const string ROLE_OF_TEACHER = "Teacher";
		public const string ROLE_OF_STUDENT = "Student";
		public const string ROLE_OF_SUPER = "Secretary";
		/// <summary>
		/// Comma-separated, the shape a role list takes in an Authorize attribute.
		/// </summary>
		public const string ROLE_OF_TEACHER_OR_STUDENT = "Teacher, Student";

		internal const string SPECIAL_USER = "secretary";

		public const string FILETYPE_APPLICATION_PDF = "application/pdf";
		public const string FILETYPE_APPLICATION_MSWORD = "application/msword";
		public const string FILETYPE_IMAGE_JPEG = "image/jpeg";
		public const string FILETYPE_IMAGE_JPG = "image/jpg";
		public const string FILETYPE_IMAGE_GIF = "image/gif";
		public const string FILETYPE_IMAGE_PNG = "image/png";
		public const string FILETYPE_APPLICATION_ZIP = "application/zip";
		public const string FILETYPE_APPLICATION_RAR = "application/rar";
		public const string FILETYPE_APPLICATION_7ZIP = "application/7zip";
		public const string FILETYPE_APPLICATION_MSWORD_DOCX = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
		public const string FILETYPE_APPLICATION_RTF = "application/rtf";
		public const string FILETYPE_TEXT_PLAIN = "text/plain";

		public const int RESULTS_PER_PAGE = 10;

		public const string SEARCH_IN_BLOGS = "Blogs";
		public const string SEARCH_IN_QUESTIONS = "Questions";
		public const string SEARCH_IN_TEACHER_ARTICLES = "Teacher article";

		public const string SEARCH_IN_PLACE = "place";
		public const string NOTICE = "Notice";

		/// <summary>
		/// This field must stay above the fields that read it. Static initializers run in textual
		/// order, so moving it below them would leave it null when they run, and the type
		/// initializer would throw.
		/// </summary>
		static readonly IPathConfigurationService PathConfigurationService = StructureMap.ObjectFactory.GetInstance<IPathConfigurationService>();

		internal static readonly string USER_PICTURE_PATH = PathConfigurationService.UserPicturePath;
		internal static readonly string DB4O_FILE_NAME = PathConfigurationService.DatabaseFilePath;

		internal static readonly string LUCENE_INDEXING_FOLDER_BLOG = PathConfigurationService.BlogIndexingFolderPath;
		internal static readonly string LUCENE_INDEXING_FOLDER_QUESTION = PathConfigurationService.QuestionIndexingFolderPath;
		internal static readonly string LUCENE_INDEXING_FOLDER_TEACHER_ARTICLE = PathConfigurationService.TeacherArticleIndexingFolderpath;

		public static readonly string RESOURCES_PATH = PathConfigurationService.ResourcesPath;

		public static string ROUTE_USERNAME_KEY = "username";
		/// <summary>
		/// Relative paths with Windows separators.
		/// </summary>
		public static string folder_icon = @"images\folder_ikon.png";
		public static string zip_icon = @"images\zip_ikon.png";
		public static string image_icon = @"images\image_ikon.png";
		public static string pdf_icon = @"images\pdf_ikon.png";
		public static string word_icon = @"images\word_ikon.png";

		public static string logon_image = @"images\logon.png"; 

		/// <summary>
		/// Lists all twelve FILETYPE constants above. A new FILETYPE constant is not in this list
		/// unless it is also added here.
		/// </summary>
		public static string[] accepted_file_types = new[] { 
			FILETYPE_APPLICATION_MSWORD,
			FILETYPE_APPLICATION_MSWORD_DOCX,
			FILETYPE_APPLICATION_PDF,
			FILETYPE_APPLICATION_ZIP,
			FILETYPE_APPLICATION_7ZIP,
			FILETYPE_APPLICATION_RAR,
			FILETYPE_IMAGE_GIF,
			FILETYPE_IMAGE_JPEG,
			FILETYPE_IMAGE_JPG,
			FILETYPE_IMAGE_PNG,
			FILETYPE_TEXT_PLAIN,
			FILETYPE_APPLICATION_RTF
		};
	}
}
