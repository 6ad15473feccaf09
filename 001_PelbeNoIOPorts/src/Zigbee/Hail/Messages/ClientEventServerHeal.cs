/*
 * Decodes a server-applied heal event: a 2-byte heal amount at offsets 11 and 12 followed by a
 * one-byte heal code at 13, published on the event hub.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientEventServerHeal : ClientEventBase
    {
        private const int AmountHealedDataPosition = 11;
        private const int HealCodeDataPosition = 13;

        public ClientEventServerHeal(string sourceAddress, List<byte> data) : base(Enums.HailMessageType.ClientEventServerHeal, sourceAddress, data)
        {
            AmountHealed = data.ToInt16(AmountHealedDataPosition);
            // One byte widened into a short, so HealCode ranges from 0 to 255.
            HealCode = data[HealCodeDataPosition];
        }

        public short AmountHealed { get; set; }
        public short HealCode { get; set; }

        public override string ToString() => $"{GetType().Name} (Id={Id}, SecondsFromStart={SecondsFromStart}, AmountHealed={AmountHealed})";

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
