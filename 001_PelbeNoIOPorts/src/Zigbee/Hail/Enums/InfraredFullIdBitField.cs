/*
 * Describes a 26-bit infrared id: enemy value in bits 0 to 5, friend value in bits 6 to 11, damage
 * type in bits 12 to 15, gun id in bits 16 to 23, and a 2-bit team id in bits 24 and 25.
 */
using PelbeNo.Common.Attributes;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [BitFieldNumberOfBits(26)]
    public struct InfraredFullIdBitField : IBitField
    {
        [BitFieldInfo(0, 6)]
        public short EnemyValue { get; set; }
        [BitFieldInfo(6, 6)]
        public short FriendValue { get; set; }
        [BitFieldInfo(12, 4)]
        public DamageTypeV3 DamageType { get; set; }
        [BitFieldInfo(16, 8)]
        public byte GunId { get; set; }
        [BitFieldInfo(24, 2)]
        public byte TeamId { get; set; }
    }
}
