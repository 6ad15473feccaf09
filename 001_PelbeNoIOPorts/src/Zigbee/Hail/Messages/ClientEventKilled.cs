/*
 * Client event for a kill, decoded by ClientEventHitBase, with the same shooter-id checks as
 * ClientEventHit.
 */
using System.Collections.Generic;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientEventKilled : ClientEventHitBase
    {
        public ClientEventKilled(string sourceAddress, List<byte> data) : base(Enums.HailMessageType.ClientEventKilled, sourceAddress, data) { }

        /// <summary>
        /// True only for ShotById 2040 or 2041, matching IsGrenadeKill and IsGrenadeStun below.
        /// </summary>
        public bool IsGrenadeHit => IsGrenadeKill || IsGrenadeStun;
        public bool IsGrenadeKill => ShotById == 2040;
        public bool IsGrenadeStun => ShotById == 2041;

        public override string ToString() => $"{GetType().Name} (Id={Id}, SecondsFromStart={SecondsFromStart}, ShotBy={ShotById}, Location={HitLocation})";

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
