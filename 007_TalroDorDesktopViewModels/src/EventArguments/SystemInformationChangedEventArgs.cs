/*
 * Event data pairing a sender with a SystemInformation object; the constructor sets both, and only
 * the class itself can set them afterwards.
 */
using System;
using TalroDor.Data;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class SystemInformationChangedEventArgs : EventArgs
    {
        public SystemInformationChangedEventArgs(object sender, SystemInformation systemInformation)
        {
            Sender = sender;
            SystemInformation = systemInformation;
        }

        public SystemInformation SystemInformation { get; private set; }

        public object Sender { get; private set; }
    }
}
