/*
 * Carries the result of a language resource download: the files, a message, and a success flag,
 * with ToError building a failed result.
 */
using System.Collections.Generic;

namespace TalroDor.Web.Data.Models
{
    public class DownloadLanguageResourcesResponse
    {
        public IEnumerable<LanguageResourceFile> LanguageResourceFiles { get; set; }
        public string Message { get; set; }
        public bool Success { get; set; }

        /// <summary>
        /// Only Message and Success are set, so LanguageResourceFiles stays null on an error
        /// result.
        /// </summary>
        public static DownloadLanguageResourcesResponse ToError(string message)
        {
            return new DownloadLanguageResourcesResponse
            {
                Message = message,
                Success = false,
            };
        }
    }
}
