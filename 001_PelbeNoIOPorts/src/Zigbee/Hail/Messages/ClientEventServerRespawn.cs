/*
 * Decodes a server-applied respawn event, adding to the shared header a respawn code byte at
 * offset 11, widened to a short.
 */
using System.Collections.Generic;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientEventServerRespawn : ClientEventBase
    {
        private const int RespawnCodeDataPosition = 11;

        public ClientEventServerRespawn(string sourceAddress, List<byte> data) : base(Enums.HailMessageType.ClientEventServerRespawn, sourceAddress, data) => RespawnCode = data[RespawnCodeDataPosition];

        public short RespawnCode { get; set; }

        /// <summary>
        /// RespawnCode is left out of the text form.
        /// </summary>
        public override string ToString() => $"{GetType().Name} (Id={Id}, SecondsFromStart={SecondsFromStart})";

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
