/*
 * Sends error emails and bug reports. Only the bug report call returns a bool.
 */
using System;

namespace TalroDor.Common.Services
{
    public interface IEmailService
    {
        void SendError(string applicationName, string location, Exception exception);

        bool SendBugReport(string location, string contactEmail, string contactPhone, string description);
    }
}
