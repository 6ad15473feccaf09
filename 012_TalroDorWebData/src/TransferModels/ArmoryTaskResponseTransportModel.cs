/*
 * Base reply for armory tasks, carrying a success flag and an optional message.
 */
namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryTaskResponseTransportModel
    {
        public ArmoryTaskResponseTransportModel() { }

        public ArmoryTaskResponseTransportModel(bool success, string message)
        {
            Success = success;
            Message = message;
        }

        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
