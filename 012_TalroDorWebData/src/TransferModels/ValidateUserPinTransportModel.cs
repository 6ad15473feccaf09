/*
 * Carries a PIN together with the user id it is checked against.
 */
namespace TalroDor.Web.Data.TransferModels
{
    public class ValidateUserPinTransportModel
    {
        public string   Pin     { get; set; }
        public int      UserId  { get; set; }
    }
}
