using System;

namespace PelbeNo.Common.Logging
{
    /// <summary>
    /// One line of a device's progress log, with the time it was written.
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

        public override string ToString() => $"{Time:HH:mm:ss} {Message}";
    }
}
