/*
 * Client event for a hit, decoded entirely by ClientEventHitBase, with helpers that classify the
 * shooter id.
 */
using System.Collections.Generic;
using PelbeNo.Common.Helpers;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientEventHit : ClientEventHitBase
    {
        public ClientEventHit(string sourceAddress, List<byte> data) : base(Enums.HailMessageType.ClientEventHit, sourceAddress, data) { }

        /// <summary>
        /// True when ShotById equals 2040 (IsGrenadeKill) or 2041 (IsGrenadeStun); any other id,
        /// such as 2042, gives false for all three.
        /// </summary>
        public bool IsGrenadeHit => IsGrenadeKill || IsGrenadeStun;
        public bool IsGrenadeKill => ShotById == 2040;
        public bool IsGrenadeStun => ShotById == 2041;

        public override string ToString() => $"{GetType().Name} (Id={Id}, SecondsFromStart={SecondsFromStart}, ShotBy={ShotById}, Location={HitLocation})";

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
