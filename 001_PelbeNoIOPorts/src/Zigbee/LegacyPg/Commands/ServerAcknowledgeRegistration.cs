/*
 * Builds a broadcast command with id 106 whose payload is the id byte, then GunId's bytes, then
 * PlayerName encoded to the 14-byte length passed to GetBytes.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.LegacyPg.Commands
{
    public class ServerAcknowledgeRegistration : ZigbeeOldCommand
    {
        private const int ExpectedNameByteLength = 14;

        public ServerAcknowledgeRegistration(short gunId, string playerName, ISerialPortCommunicator communicator) : base(106, BroadcastAddress, communicator)
        {
            GunId = gunId;
            PlayerName = playerName;
        }

        private short GunId { get; set; }

        private string PlayerName { get; set; }

        protected override byte[] GetData()
        {
            // Starts from the base payload so that the id byte comes first.
            var data = base.GetData().ToList();
            data.AddRange(GunId.GetBytes());
            data.AddRange(PlayerName.GetBytes(default(StringEncoding), ExpectedNameByteLength));
            return data.ToArray();
        }
    }
}
