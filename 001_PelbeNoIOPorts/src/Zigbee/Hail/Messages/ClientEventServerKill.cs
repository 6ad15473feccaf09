/*
 * Decodes a server-applied kill event whose only field beyond the shared header is a kill code
 * byte at offset 11, widened to a short.
 */
using System.Collections.Generic;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientEventServerKill : ClientEventBase
    {
        private const int KillCodeDataPosition = 11;

        public ClientEventServerKill(string sourceAddress, List<byte> data) : base(Enums.HailMessageType.ClientEventServerKill, sourceAddress, data) => KillCode = data[KillCodeDataPosition];

        public short KillCode { get; set; }

        /// <summary>
        /// KillCode is not part of the text form.
        /// </summary>
        public override string ToString() => $"{GetType().Name} (Id={Id}, SecondsFromStart={SecondsFromStart})";

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
