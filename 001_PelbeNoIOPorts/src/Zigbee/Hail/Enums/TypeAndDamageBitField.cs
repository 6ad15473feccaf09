/*
 * Describes a 16-bit field laid out like the low 16 bits of InfraredFullIdBitField: enemy value in
 * bits 0 to 5, friend value in bits 6 to 11, damage type in bits 12 to 15.
 */
using PelbeNo.Common.Attributes;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [BitFieldNumberOfBits(16)]
    public struct TypeAndDamageBitField : IBitField
    {
        /// <summary>
        /// The friend and enemy values are bytes, but each field has only 6 bits, so values above
        /// 63 do not fit.
        /// </summary>
        public TypeAndDamageBitField(DamageTypeV3 damageType, byte friendValue, byte enemyValue)
        {
            this.DamageType = damageType;
            this.FriendValue = friendValue;
            this.EnemyValue = enemyValue;
        }

        [BitFieldInfo(12, 4)]
        public DamageTypeV3 DamageType { get; set; }

        [BitFieldInfo(6, 6)]
        public byte FriendValue { get; set; }

        [BitFieldInfo(0, 6)]
        public byte EnemyValue { get; set; }

    }
}
