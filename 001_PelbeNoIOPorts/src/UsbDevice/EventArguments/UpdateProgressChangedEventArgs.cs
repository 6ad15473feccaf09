/*
 * Snapshot of overall update progress: a percent value, the count of updates done so far against
 * the total, and whether updating is still going on. All values are stored as given, with no range
 * checks.
 */
using System;

namespace PelbeNo.IO.Ports.UsbDevice.EventArguments
{
    public class UpdateProgressChangedEventArgs : EventArgs
    {
        public UpdateProgressChangedEventArgs(double updateProgressPercent, int currentUpdateCount, int totalUpdateCount, bool isUpdating)
        {
            UpdateProgressPercent = updateProgressPercent;
            CurrentUpdateCount = currentUpdateCount;
            TotalUpdateCount = totalUpdateCount;
            IsUpdating = isUpdating;
        }

        public double UpdateProgressPercent { get; private set; }

        public int CurrentUpdateCount { get; private set; }

        public int TotalUpdateCount { get; private set; }

        public bool IsUpdating { get; private set; }
    }
}
