/*
 * Describes a 10-bit field with the gun id in bits 0 to 7 and the team id in bits 8 and 9, even
 * though TeamId is declared first.
 */
using PelbeNo.Common.Attributes;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [BitFieldNumberOfBits(10)]
    public struct TeamAndGunIdBitField : IBitField
    {
        [BitFieldInfo(8, 2)]
        public byte TeamId { get; set; }
        [BitFieldInfo(0, 8)]
        public byte GunId { get; set; }
    }
}
