/*
 * Event data that pairs a SystemInformation value with the object that raised the change; the
 * constructor sets both, and callers can only read them.
 */
using System;
using TalroDor.Data;

namespace TalroDor.Windows.ViewModels.EventArguments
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
