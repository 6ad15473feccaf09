/*
 * Result of a reservation post; the parameterless constructor leaves ErrorMessage null, and the
 * other one sets it.
 */
namespace TalroDor.Web.Data.TransferModels
{
    public class ReservationPostResultModel
    {
        public ReservationPostResultModel()
        { }

        public ReservationPostResultModel(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public string ErrorMessage { get; set; }
    }
}
