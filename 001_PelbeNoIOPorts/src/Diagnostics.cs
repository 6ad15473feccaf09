/*
 * Static diagnostic counters and reporting hooks for serial traffic. Only the three integer
 * properties hold state. They are plain static auto-properties with no locking, and callers update
 * them themselves. Every method body is empty, so calling the hooks records and prints nothing.
 */
using System;
using System.Collections.Concurrent;

using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports
{
    public static class Diagnostics
    {
        private static bool _isGameOver;

        static Diagnostics()
        {
        }

        public static int Abort { get; set; }
        public static int ChecksumFailure { get; set; }
        public static int UniqueMessages { get; set; }

        public static void GameIsStarting()
        {
        }

        public static void GameIsStopping()
        {
        }

        public static void AddDuration(string comPort, TimeSpan duration)
        {
        }

        public static void IncrementMessage(string sourceAddress, HailMessageType hailMessageType)
        {
        }

        public static void IncrementRxRecieved(string comPort, byte apiId)
        {
        }

        public static void IncrementTimeout(string comPort)
        {
        }

        public static void IncrementTxRecieved(string comPort, byte status)
        {
        }

        /// <summary>
        /// Reset has an empty body, so it leaves Abort, ChecksumFailure and UniqueMessages
        /// unchanged; clear them by assignment.
        /// </summary>
        public static void Reset()
        {
        }

        private static void Print()
        {
        }

        private static void ReportThread()
        {
        }

        private static void StartReporting()
        {
        }

        public static void ProcessDataReporting()
        {
        }
    }
}
