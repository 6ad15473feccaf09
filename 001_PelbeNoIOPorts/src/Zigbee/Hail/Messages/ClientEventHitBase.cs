/*
 * Extends the shared event header with a hit payload: a 4-byte shooter id at offsets 11 to 14 and
 * a one-byte hit location at 15, so hit messages need at least 16 bytes.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public abstract class ClientEventHitBase : ClientEventBase
    {
        private const int ShotByIdDataPosition = 11;
        private const int HitLocationDataPosition = 15;

        protected ClientEventHitBase(Enums.HailMessageType messageType, string sourceAddress, List<byte> data) : base(messageType, sourceAddress, data)
        {
            ShotById = data.ToUInt32(ShotByIdDataPosition);
            // The byte is cast without a range check, so an unknown value becomes an unnamed
            // DeviceHitLocation.
            HitLocation = (DeviceHitLocation)data[HitLocationDataPosition];
        }

        public uint ShotById { get; set; }
        public DeviceHitLocation HitLocation { get; set; }
    }
}
