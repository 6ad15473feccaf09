/*
 * Progress report for one target's update, holding the target's address and a percent value; the
 * value is stored as given, with no range check or scaling.
 */
using System;

namespace PelbeNo.IO.Ports.UsbDevice.EventArguments
{
    public class TargetUpdateProgressChangedEventArgs : EventArgs
    {
        public TargetUpdateProgressChangedEventArgs(string targetAddress, double updateProgressPercent)
        {
            TargetAddress = targetAddress;
            UpdateProgressPercent = updateProgressPercent;
        }

        public double UpdateProgressPercent { get; private set; }

        public string TargetAddress { get; private set; }
    }
}
