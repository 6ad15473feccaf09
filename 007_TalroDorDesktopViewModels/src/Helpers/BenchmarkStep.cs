/*
 * Holds one named benchmark step: a start time set at construction, an end time set by the caller,
 * and send and receive counters. DisplayName falls back to the raw Name when it maps to no
 * ChainLinkTypes value.
 */
using System;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class BenchmarkStep
    {
        /// <summary>
        /// The unique name of this Step
        /// </summary>
        public string Name { get; }

        public ChainLinkTypes ChainLink => Name.ToChainLinkType();

        public string DisplayName => ChainLink == ChainLinkTypes.UNKNOWN ? Name : ChainLink.GetDisplayName();

        public DateTime StartTime { get; }
        public DateTime EndTime { get; set; }
        public TimeSpan Duration => EndTime - StartTime;
        public int Sends { get; set; }
        public int Receives { get; set; }

        /// <summary>
        /// With zero Sends this yields NaN when Receives is also zero, and positive infinity
        /// otherwise.
        /// </summary>
        public double ReceivePercentage => (double)Receives / Sends;

        public bool IsBroadcast { get; set; }

        public BenchmarkStep(string name)
        {
            Name = name;
            StartTime = DateTime.Now;
        }
    }

}
