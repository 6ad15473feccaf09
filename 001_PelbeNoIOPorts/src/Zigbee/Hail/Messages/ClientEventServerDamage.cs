/*
 * Decodes a server-applied damage event. After the shared header come a 2-byte damage amount at
 * offsets 11 and 12, a one-byte damage code at 13 and a flags byte at 14, so at least 15 bytes are
 * needed.
 */
using System.Collections.Generic;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Messages
{
    public class ClientEventServerDamage : ClientEventBase
    {
        private const int AmountDamagedDataPosition = 11;
        private const int DamageCodeDataPosition = 13;
        private const int FlagsDataPosition = 14;

        public ClientEventServerDamage(string sourceAddress, List<byte> data) : base(Enums.HailMessageType.ClientEventServerDamage, sourceAddress, data)
        {
            AmountDamaged = data.ToInt16(AmountDamagedDataPosition);
            // The single code byte widens into the short property, giving a range of 0 to 255.
            DamageCode = data[DamageCodeDataPosition];
            Flags = (ClientEventServerDamageFlags) data[FlagsDataPosition];
        }

        public short AmountDamaged { get; set; }
        public short DamageCode { get; set; }
        public ClientEventServerDamageFlags Flags { get; set; }

        /// <summary>
        /// Tests only the Dead bit of the flags byte; other bits set alongside it do not change the
        /// result.
        /// </summary>
        public bool IsDead => Flags.HasFlag(ClientEventServerDamageFlags.Dead);

        public override string ToString() => $"{GetType().Name} (Id={Id}, SecondsFromStart={SecondsFromStart}, AmountDamaged={AmountDamaged}, IsDead={IsDead})";

        public override void PublishMessage() => EventHub.Publish(this);
    }
}
