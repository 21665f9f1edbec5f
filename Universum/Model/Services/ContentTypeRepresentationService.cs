/*
 * Classifies MIME content type strings in two ways. The static checks test membership in two fixed
 * lists: an image list and a wider presentable list. Both lists are built once in the static
 * constructor. An instance maps one content type to an icon path through ContentDirectoryService
 * and exposes it as Path. The static checks and the instance never touch each other's state.
 */
using System.Net.Mime;
using Universum.Infrastructure.Configuration;
using System;
using System.Linq;

namespace Universum.Model.Services
{
    public class ContentTypeRepresentationService
    {
        /// <summary>
        /// Runs once before the type is first used, so both static lists exist before
        /// IsImageContent or IsPresentableContent reads them.
        /// </summary>
        static ContentTypeRepresentationService()
        {
            // The presentable set is the four image types plus plain text and PDF; archive and
            // Word types are absent, so IsPresentableContent returns false for them.
            presentable_content = new[]
                                      {
                                          ConstantIdentifiers.FILETYPE_IMAGE_GIF,
                                          ConstantIdentifiers.FILETYPE_IMAGE_JPEG,
                                          ConstantIdentifiers.FILETYPE_IMAGE_JPG,
                                          ConstantIdentifiers.FILETYPE_IMAGE_PNG,
                                          ConstantIdentifiers.FILETYPE_TEXT_PLAIN,
                                          ConstantIdentifiers.FILETYPE_APPLICATION_PDF
                                      };
            image_content = new[]
                                {
                                    ConstantIdentifiers.FILETYPE_IMAGE_GIF,
                                    ConstantIdentifiers.FILETYPE_IMAGE_JPEG,
                                    ConstantIdentifiers.FILETYPE_IMAGE_JPG,
                                    ConstantIdentifiers.FILETYPE_IMAGE_PNG
                                };
        }

        private static string[] presentable_content;
        private static string[] image_content;
        private string _contentType;

        /// <summary>
        /// An exact, case-sensitive string match against the four image constants, so a value with
        /// a parameter suffix such as a charset returns false.
        /// </summary>
        public static bool IsImageContent(string contentType)
        {
            return image_content.Contains(contentType);
        }
        
        public static bool IsPresentableContent(string contentType)
        {
            return presentable_content.Contains(contentType);
        }

        public ContentTypeRepresentationService(string contentType)
        {
            _contentType = contentType;
            // Parsing throws on a null, empty or malformed string, so such input fails here before
            // any icon is chosen.
            var content_type = new ContentType(contentType);
            // Matches the raw string rather than the parsed value, so an input carrying extra
            // parameters matches no case.
            switch(_contentType)
            {
                case ConstantIdentifiers.FILETYPE_IMAGE_PNG:
                case ConstantIdentifiers.FILETYPE_IMAGE_JPG:
                case ConstantIdentifiers.FILETYPE_IMAGE_JPEG:
                case ConstantIdentifiers.FILETYPE_IMAGE_GIF:
                    Path = new ContentDirectoryService(ConstantIdentifiers.image_icon).Path;
                    break;
                    
                case ConstantIdentifiers.FILETYPE_APPLICATION_ZIP:
                case ConstantIdentifiers.FILETYPE_APPLICATION_7ZIP:
                case ConstantIdentifiers.FILETYPE_APPLICATION_RAR:
                    Path = new ContentDirectoryService(ConstantIdentifiers.zip_icon).Path;
                    break;

                case ConstantIdentifiers.FILETYPE_APPLICATION_PDF:
                    Path = new ContentDirectoryService(ConstantIdentifiers.pdf_icon).Path;
                    break;

                case ConstantIdentifiers.FILETYPE_APPLICATION_MSWORD:
                case ConstantIdentifiers.FILETYPE_APPLICATION_MSWORD_DOCX:
                    Path = new ContentDirectoryService(ConstantIdentifiers.word_icon).Path;
                    break;
            }
        }

        /// <summary>
        /// Stays null when the type matches no case, for example text/plain, which is presentable
        /// but has no icon here.
        /// </summary>
        public string Path { get; private set; }
    }
}
