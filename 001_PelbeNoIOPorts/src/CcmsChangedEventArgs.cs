/*
 * Event data for CCM list changes. HasConnectedCcms reads the manager's live state when accessed,
 * so it reflects the CCM set at read time, not at raise time.
 */
using System;

namespace PelbeNo.IO.Ports
{
    public class CcmsChangedEventArgs : EventArgs
    {
        public CcmsChangedEventArgs(SerialCommandCenterModuleManager sender)
        {
            Sender = sender;
        }

        public SerialCommandCenterModuleManager Sender { get; set; }
        public bool HasConnectedCcms => Sender.HasConnectedCcms;
    }
}
