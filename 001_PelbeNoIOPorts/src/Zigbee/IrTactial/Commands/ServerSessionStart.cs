/*
 * Command starting a session after a countdown in milliseconds; the constructor without an address
 * targets the fixed address 000000000000FFFF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Commands
{
    public class ServerSessionStart : ZigbeeOldCommand
    {
        /// <summary>
        /// Both constructors assign through the CountdownMilliseconds setter, so a countdown of
        /// -500 is stored and sent as 0.
        /// </summary>
        public ServerSessionStart(int countDown, short sessionId) :
            this("000000000000FFFF", countDown, sessionId)
        {
            CountdownMilliseconds = countDown;
            SessionId = sessionId;
        }

        public ServerSessionStart(string destinationAddress, int countdownMilliseconds, short sessionId) : base((int)IrTacticalCommandType.ServerSessionStart, destinationAddress)
        {
            CountdownMilliseconds = countdownMilliseconds;
            SessionId = sessionId;
        }

        #region Countdown Properties
        private int _countdownMilliseconds;
        public int CountdownMilliseconds
        {
            get => _countdownMilliseconds;
            set => _countdownMilliseconds = Math.Max(value, 0);
        }
        #endregion

        #region Properties
        private short SessionId { get; set; }
        #endregion

        protected override byte[] GetData()
        {
            // Payload is the Id byte, then the countdown as int bytes, then the SessionId bytes.
            var data = new List<byte> { Id };
            data.AddRange(CountdownMilliseconds.GetBytes());
            data.AddRange(SessionId.GetBytes());

            return data.ToArray();
        }
    }
}
