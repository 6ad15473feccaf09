/*
 * Stands in for a mail sender and never sends anything. When it is constructed with createFile
 * true, each send appends the body to a testemail-<guid>.html file in the process's current
 * directory. All four send overloads route to the three-argument HTML method and drop the BCC
 * address, and Close does nothing.
 */
using TalroDor.Web.Data.Interfaces;
using System.IO;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.Data
{
    public class DummySmtpProvider : ISmtpProvider
    {
        #region Private Member Variables

        private int _amount;

        private readonly bool _createFile;

        #endregion Private Member Variables

        #region Constructors

        public DummySmtpProvider(bool createFile)
        {
            _createFile = createFile;
        }

        #endregion Constructors

        #region Public Functions

        public void SendGeneralHtmlMessage(string toAddress, string subject, string body)
        {
            if (_createFile)
            {
                // A new GUID on every call gives each message its own file; the recipient and
                // subject are not written.
                File.AppendAllText("testemail-{0}.html".FormatWith(System.Guid.NewGuid().ToString()), body);
            }
        }

        public void SendGeneralHtmlMessage(string toAddress, string bccAddress, string subject, string body)
        {
            SendGeneralHtmlMessage(toAddress, subject, body);
        }

        public void SendGeneralMessage(string toAddress, string subject, string body)
        {
            SendGeneralHtmlMessage(toAddress, subject, body);
        }

        public void SendGeneralMessage(string toAddress, string bccAddress, string subject, string body)
        {
            SendGeneralHtmlMessage(toAddress, subject, body);
        }

        public void Close()
        {
        }

        #endregion Public Functions
    }
}
