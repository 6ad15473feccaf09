/*
 * Shared decoding for hit events: after the base class confirms the event, it reads the 16-bit
 * game duration at byte 5, the shooter's 32-bit address at bytes 7 to 10 and a one-byte hit
 * location at byte 11, so payloads need at least twelve bytes.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.IrTactial.Enums;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Messages
{
    public abstract class ClientEventHitBase : ClientEventBase
    {
        private const int GameDurationInSecondsDataPosition = 5;
        private const int ShotByAddressDataPosition = 7;
        private const int VestHitLocationDataPosition = 11;

        protected ClientEventHitBase(IrTacticalMessageType messageType, string sourceAddress, List<byte> data) : base(messageType, sourceAddress, data)
        {
            GameDurationInSeconds = data.ToInt16(GameDurationInSecondsDataPosition);
            ShotByAddress = data.ToUInt32(ShotByAddressDataPosition);
            VestHitLocation = (DeviceHitLocation) data[VestHitLocationDataPosition];
        }

        public short GameDurationInSeconds { get; private set; }
        public uint ShotByAddress { get; private set; }
        public DeviceHitLocation VestHitLocation { get; private set; }
    }
}
