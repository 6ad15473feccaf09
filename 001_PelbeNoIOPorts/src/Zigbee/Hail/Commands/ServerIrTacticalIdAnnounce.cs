/*
 * Builds the device-flagged announcement of an IR tactical session's id list. It sends only the
 * session id, the number of ids and a hash value, not the ids themselves. The shorter constructor
 * uses a fixed default destination address. Hash is computed from the list in the constructor, and
 * GetHailData calls CalculateHash on IdList again instead of reading Hash.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Commands
{
    public class ServerIrTacticalIdAnnounce : ZigbeeHailCommand
    {
        public ServerIrTacticalIdAnnounce(short sessionId, IList<uint> idList) : this("000000000000FFFF", sessionId, idList)
        { }

        public ServerIrTacticalIdAnnounce(string destinationAddress, short sessionId, IList<uint> idList) :
            base(HailCommandType.ServerIrTacticalIdAnnounce, HailPacketFlags.Device, destinationAddress)
        {
            IdList = idList;
            SessionId = sessionId;
            Hash = CalculateHash(idList);
        }

        public IEnumerable<uint> IdList { get; private set; }
        public short SessionId { get; private set; }
        /// <summary>
        /// Counted from IdList on every read and cast to short.
        /// </summary>
        public short NumberOfIds => (short)IdList.Count();
        public int Hash { get; private set; }

        protected override byte[] GetHailData()
        {
            var returnValue = new List<byte>();
            returnValue.AddRange(SessionId.GetBytes());
            returnValue.AddRange(NumberOfIds.GetBytes());
            returnValue.AddRange(CalculateHash(IdList).GetBytes());

            return returnValue.ToArray();
        }

        private static int CalculateHash(IEnumerable<uint> idList)
        {
            return 0;
        }
    }
}
