/*
 * Immutable result of an update on one target: the target's address string, the Version reported
 * for it, and whether the update succeeded, all set by the constructor.
 */
using System;

namespace PelbeNo.IO.Ports.UsbDevice.EventArguments
{
    public class TargetUpdateCompleteEventArgs : EventArgs
    {
        public TargetUpdateCompleteEventArgs(string targetAddress, Version currentVersion, bool success)
        {
            TargetAddress = targetAddress;
            CurrentVersion = currentVersion;
            Success = success;
        }

        public Version CurrentVersion { get; private set; }
        public bool Success { get; private set; }
        public string TargetAddress { get; private set; }
    }
}
