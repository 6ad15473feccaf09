/*
 * Builds a status-request hail whose whole payload is one byte of StatusRequestV3Flags, with
 * RequestConcise and RequestRevisions as bit views onto that byte.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Utility;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerStatusRequestV3 : ZigbeeHailCommand
    {

        /// <summary>
        /// Sending to the address 000000000000FFFF adds the StaggerResponse packet flag; any other
        /// address gets no packet flags.
        /// </summary>
        public ServerStatusRequestV3(string destinationAddress, bool requestConcise, bool requestRevisions) : base(HailCommandType.ServerStatusRequestV3, destinationAddress == "000000000000FFFF" ? HailPacketFlags.StaggerResponse : HailPacketFlags.None, destinationAddress)
        {
            RequestConcise = requestConcise;
            RequestRevisions = requestRevisions;
        }

        /// <summary>
        /// Each property reads or writes only its own bit of StatusRequestFlags.
        /// </summary>
        public bool RequestConcise { get => StatusRequestFlags.HasFlag(StatusRequestV3Flags.RequestConcise); set => SetStatusRequestFlag(value, StatusRequestV3Flags.RequestConcise); }
        public bool RequestRevisions { get => StatusRequestFlags.HasFlag(StatusRequestV3Flags.RequestRevisions); set => SetStatusRequestFlag(value, StatusRequestV3Flags.RequestRevisions); }

        public StatusRequestV3Flags StatusRequestFlags { get; set; }

        /// <summary>
        /// Clearing masks with the complement of the flag's byte value so the other request bits
        /// stay set.
        /// </summary>
        private void SetStatusRequestFlag(bool value, StatusRequestV3Flags flag)
        {
            if (value)
            {
                StatusRequestFlags = StatusRequestFlags | flag;
            }
            else
            {
                StatusRequestFlags = (StatusRequestV3Flags)((byte)StatusRequestFlags & ~(byte)flag);
            }
        }

        protected override byte[] GetHailData()
        {
            // Both request bits travel in this single byte; with neither set and no other flags,
            // the payload is one zero byte.
            return new byte[] { (byte)StatusRequestFlags };
        }
    }
}
