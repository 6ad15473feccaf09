/*
 * Result of an upload: it defaults to success with an empty message, and ToError builds a failed
 * response carrying the given message.
 */
namespace TalroDor.Web.Data.Models
{
    public class UploadResponse
    {
        public string Message { get; set; }
        public bool Success { get; set; }
        public UploadResponse()
        {
            Message = string.Empty;
            Success = true;
        }

        public static UploadResponse ToError(string message)
        {
            return new UploadResponse {Message = message, Success = false};
        }
    }
}
