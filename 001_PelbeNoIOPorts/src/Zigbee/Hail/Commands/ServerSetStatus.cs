/*
 * Sends devices the session they belong to, plus the minimum and maximum interval for their status
 * reports. Three constructors chain into the four-argument one. The broadcast form also clears
 * RequiresAcknowledgement, and the addressed form without a session uses IgnoreSession instead.
 * GetHailData writes session, minimum and maximum, in that order.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerSetStatus : ZigbeeHailCommand
    {
        /// <summary>
        /// Zero is the session id sent when the caller gives none.
        /// </summary>
        private const short IgnoreSession = 0;
        
        public ServerSetStatus(
            short sessionId,
            short statusReportMinimumMilliseconds,
            short statusReportMaximumMilliseconds)
            : this(
                BroadcastAddress,
                sessionId,
                statusReportMinimumMilliseconds,
                statusReportMaximumMilliseconds)
        {
            // This runs after the chained constructors have passed RequiresAcknowledgment to the
            // base, so the broadcast form ends with RequiresAcknowledgement false.
            RequiresAcknowledgement = false;   
        }
        public ServerSetStatus(
            string destinationAddress,
            short statusReportMinimumMilliseconds,
            short statusReportMaximumMilliseconds)
            : this(
                  destinationAddress,
                  IgnoreSession,
                  statusReportMinimumMilliseconds,
                  statusReportMaximumMilliseconds)
        { }

        public ServerSetStatus(
            string destinationAddress,
            short sessionId,
            short statusReportMinimumMilliseconds,
            short statusReportMaximumMilliseconds)
            : base(HailCommandType.ServerSetStatus, HailPacketFlags.RequiresAcknowledgment, destinationAddress)
        {
            SessionId = sessionId;
            StatusReportMinimumMilliseconds = statusReportMinimumMilliseconds;
            StatusReportMaximumMilliseconds = statusReportMaximumMilliseconds;
        }
        private short SessionId { get; set; }
        private short StatusReportMinimumMilliseconds { get; set; }
        private short StatusReportMaximumMilliseconds { get; set; }
        /// <summary>
        /// Values are written as given; nothing checks that the minimum does not exceed the maximum
        /// or that either is positive.
        /// </summary>
        protected override byte[] GetHailData()
        {
            List<byte> bytes = new List<byte>();
            bytes.AddRange(SessionId.GetBytes());
            bytes.AddRange(StatusReportMinimumMilliseconds.GetBytes());
            bytes.AddRange(StatusReportMaximumMilliseconds.GetBytes());
            return bytes.ToArray();
        }
    }
}
