/*
 * Decodes a respawn client event whose reason byte at offset 11 is optional.
 */
using System.Collections.Generic;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientEventRespawned : ClientEventBase
    {
        private const int RespawnReasonDataPosition = 11;

        public ClientEventRespawned(string sourceAddress, List<byte> data) : base(Enums.HailMessageType.ClientEventRespawned, sourceAddress, data)
        {
            // Guarded so a message holding only the 11-byte header still parses, and RespawnReason
            // then keeps the enum's default value 0. A 12-byte message takes the reason from its
            // last byte.
            if (data.Count > RespawnReasonDataPosition)
            {
                RespawnReason = (RespawnReason) data[RespawnReasonDataPosition];
            }
        }

        public RespawnReason RespawnReason { get; set; }

        public override string ToString() => $"{GetType().Name} (Id={Id}, SecondsFromStart={SecondsFromStart}, RespawnReason={RespawnReason})";

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
