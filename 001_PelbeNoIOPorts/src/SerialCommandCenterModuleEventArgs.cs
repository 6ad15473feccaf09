/*
 * Event data that holds one received XBee frame, settable after construction.
 */
using System;

namespace PelbeNo.IO.Ports
{
    public class SerialCommandCenterModuleEventArgs : EventArgs
    {
        public BaseRxXBeeFrame BaseRxXBeeFrame { get; set; }
    }
}
