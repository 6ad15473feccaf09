/*
 * Reports a login result: a success flag, a message and the current MobileDevicePage.
 */
using TalroDor.Mobile.Common.Data.Enum;

namespace TalroDor.Mobile.Common.Data
{
    public class LoginTransportModel
    {
        public bool Successful { get; set; }
        public string Message { get; set; }

        public MobileDevicePage CurrentPage { get; set; }
    }
}
