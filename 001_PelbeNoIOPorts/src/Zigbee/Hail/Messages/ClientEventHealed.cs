/*
 * Hit-style client event for a heal. It adds no fields of its own, reuses the shooter id and hit
 * location decoded by ClientEventHitBase, and publishes itself on the event hub.
 */
using System.Collections.Generic;
using PelbeNo.Common.Helpers;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientEventHealed : ClientEventHitBase
    {
        public ClientEventHealed(string sourceAddress, List<byte> data) : base(Enums.HailMessageType.ClientEventHealed, sourceAddress, data) { }

        public override string ToString() => $"{GetType().Name} (Id={Id}, SecondsFromStart={SecondsFromStart}, ShotBy={ShotById}, Location={HitLocation})";

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
