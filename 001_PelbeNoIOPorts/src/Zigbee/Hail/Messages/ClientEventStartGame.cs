/*
 * Start-of-game client event that carries only the shared session, index and seconds-from-start
 * header and publishes itself unchanged.
 */
using System.Collections.Generic;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientEventStartGame : ClientEventBase
    {
        public ClientEventStartGame(string sourceAddress, List<byte> data) : base(Enums.HailMessageType.ClientEventStartGame, sourceAddress, data) { }

        public override string ToString() => $"{GetType().Name} (Id={Id}, SecondsFromStart={SecondsFromStart})";

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
