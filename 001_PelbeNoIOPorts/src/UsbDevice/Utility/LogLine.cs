using System;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    /// <summary>
    /// One line of an updater's log, stamped with the time it was added.
    /// </summary>
    public class LogLine
    {
        public LogLine(string message)
        {
            Time = DateTime.Now;
            Message = message;
        }

        public DateTime Time { get; }
        public string Message { get; }

        public override string ToString() => $"{Time:HH:mm:ss.fff} {Message}";
    }
}
