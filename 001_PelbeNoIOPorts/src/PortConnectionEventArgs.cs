/*
 * Event data that names a COM port and carries a settable flag for whether it is connected.
 */
using System;

namespace PelbeNo.IO.Ports
{
    public class PortConnectionEventArgs : EventArgs
    {
        public string ComPort { get; set; }
        public bool IsConnected { get; set; }

        public PortConnectionEventArgs(string comPort)
        {
            ComPort = comPort;
        }
    }
}
