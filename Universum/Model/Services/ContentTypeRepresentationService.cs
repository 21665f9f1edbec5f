using System.Net.Mime;
using Universum.Infrastructure.Configuration;
using System;
using System.Linq;

namespace Universum.Model.Services
{
    public class ContentTypeRepresentationService
    {
        /// <summary>
        /// Runs once before first use, so both lookups are filled before any static check.
        /// </summary>
        static ContentTypeRepresentationService()
        {
            presentable_content = new[]
                                      {
                                          "image/gif",
                                          "image/jpeg",
                                          "image/jpg",
                                          "image/png",
                                          "text/plain",
                                          "application/pdf"
                                      };
            // Every image type is also presentable; keep this list in step with the image icon
            // cases below.
            image_content = new[]
                                {
                                    "image/gif",
                                    "image/jpeg",
                                    "image/jpg",
                                    "image/png"
                                };
        }

        private static string[] presentable_content;
        private static string[] image_content;
        private string _contentType;

        public static bool IsImageContent(string contentType)
        {
            // Exact, case-sensitive match; a null or differently cased type returns false.
            return image_content.Contains(contentType);
        }
        
        public static bool IsPresentableContent(string contentType)
        {
            return presentable_content.Contains(contentType);
        }

        public ContentTypeRepresentationService(string contentType)
        {
            _contentType = contentType;
            // Throws on a null, empty or malformed type, so bad input fails before any icon
            // lookup.
            var content_type = new ContentType(contentType);
            // Matches the raw string, so a parameter such as a charset skips every case.
            switch(_contentType)
            {
                case "image/png":
                case "image/jpg":
                case "image/jpeg":
                case "image/gif":
                    Path = new ContentDirectoryService(ConstantIdentifiers.image_icon).Path;
                    break;
                    
                case "application/zip":
                case "application/7zip":
                case "application/rar":
                    Path = new ContentDirectoryService(ConstantIdentifiers.zip_icon).Path;
                    break;

                case "application/pdf":
                    Path = new ContentDirectoryService(ConstantIdentifiers.pdf_icon).Path;
                    break;

                case "application/msword":
                case "application/vnd.openxmlformats-officedocument.wordprocessingml.document":
                    Path = new ContentDirectoryService(ConstantIdentifiers.word_icon).Path;
                    break;
            }
        }

        /// <summary>
        /// Stays null for any type the switch does not match.
        /// </summary>
        public string Path { get; private set; }
    }
}
