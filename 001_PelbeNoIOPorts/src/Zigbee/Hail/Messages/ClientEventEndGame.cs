/*
 * Decodes an end-of-game client event, which adds a single end code byte at offset 11 to the
 * shared event header, and publishes it on the event hub.
 */
using System.Collections.Generic;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientEventEndGame : ClientEventBase
    {
        private const int EndCodeDataPosition = 11;

        public ClientEventEndGame(string sourceAddress, List<byte> data) : base(Enums.HailMessageType.ClientEventEndGame, sourceAddress, data) => EndCode = data[EndCodeDataPosition];

        public byte EndCode { get; set; }

        /// <summary>
        /// Shows the end code but not the session or event index.
        /// </summary>
        public override string ToString() => $"{GetType().Name} (Id={Id}, SecondsFromStart={SecondsFromStart}, EndCode={EndCode})";

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
