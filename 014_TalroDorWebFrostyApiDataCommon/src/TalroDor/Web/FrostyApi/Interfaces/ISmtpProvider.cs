/*
 * Sends a subject and body to one address, either as HTML or as a general message.
 */
namespace TalroDor.Web.FrostyApi.Interfaces
{
    public interface ISmtpProvider
    {
        void SendGeneralHtmlMessage(string toAddress, string subject, string body);

        void SendGeneralMessage(string toAddress, string subject, string body);
    }
}
