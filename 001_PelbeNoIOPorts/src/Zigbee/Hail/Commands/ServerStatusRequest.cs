/*
 * Asks devices to report their status, using a one-byte flag mask that chooses which devices
 * answer by sync state and game state. Every public constructor chains to the private one, which
 * picks StaggerResponse for a broadcast and no flags for a single device. The public constructor
 * then either copies a whole flag mask or sets the four bits from booleans. The four bool
 * properties are views over StatusRequestFlag, and writing one changes only its own bit.
 */
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerStatusRequest : ZigbeeHailCommand
    {
        public ServerStatusRequest(StatusRequestFlags statusRequestFlag) : this(BroadcastAddress, statusRequestFlag)
        {
        }
        /// <summary>
        /// For example, passing true, false, true, false sets RespondSynced and RespondInGame and
        /// leaves the other two bits clear.
        /// </summary>
        public ServerStatusRequest(bool respondIfSynced, bool respondIfNotSynced, bool respondInGame, bool respondNotInGame) :
            this(BroadcastAddress, respondIfSynced, respondIfNotSynced, respondInGame, respondNotInGame)
        {

        }
        public ServerStatusRequest(
            string destinationAddress, 
            bool respondIfSynced, bool respondIfNotSynced, 
            bool respondInGame, bool respondNotInGame)
            : this(destinationAddress)
        {
            RespondIfSynced = respondIfSynced;
            RespondIfNotSynced = respondIfNotSynced;
            RespondInGame = respondInGame;
            RespondNotInGame = respondNotInGame;
        }
        public ServerStatusRequest(string destinationAddress, StatusRequestFlags statusRequestFlag) : this(destinationAddress)
        {
            StatusRequestFlag = statusRequestFlag;
        }

        /// <summary>
        /// Staggering is requested only when the address equals BroadcastAddress; any other address
        /// gets HailPacketFlags.None.
        /// </summary>
        private ServerStatusRequest(string destinationAddress)
            : base(HailCommandType.ServerStatusRequest,
                   destinationAddress == BroadcastAddress ? HailPacketFlags.StaggerResponse : HailPacketFlags.None, 
                   destinationAddress)
        {
        }

        public bool RespondIfSynced
        {
            get { return StatusRequestFlag.HasFlag(StatusRequestFlags.RespondSynced); }
            set { SetStatusRequestFlag(value, StatusRequestFlags.RespondSynced); }
        }
        public bool RespondIfNotSynced
        {
            get { return StatusRequestFlag.HasFlag(StatusRequestFlags.RespondNotSynced); }
            set { SetStatusRequestFlag(value, StatusRequestFlags.RespondNotSynced); }
        }
        public bool RespondInGame
        {
            get { return StatusRequestFlag.HasFlag(StatusRequestFlags.RespondInGame); }
            set { SetStatusRequestFlag(value, StatusRequestFlags.RespondInGame); }
        }
        public bool RespondNotInGame
        {
            get { return StatusRequestFlag.HasFlag(StatusRequestFlags.RespondNotInGame); }
            set { SetStatusRequestFlag(value, StatusRequestFlags.RespondNotInGame); }
        }
        public StatusRequestFlags StatusRequestFlag { get; set; }
        /// <summary>
        /// Setting ORs the bit in and clearing ANDs with its complement, so bits not named in flag
        /// are kept.
        /// </summary>
        private void SetStatusRequestFlag(bool value, StatusRequestFlags flag)
        {
            if (value) StatusRequestFlag |= flag;
            else StatusRequestFlag &= ~flag;
        }
        protected override byte[] GetHailData()
        {
            // The mask is written as a single byte and nothing follows it.
            return new byte[] { (byte) StatusRequestFlag };
        }
    }
}
