/*
 * Describes an 8-bit field: ModifyCurrent in bit 0, FireWhileSpawning in bit 1, and a 3-bit RoleId
 * from bit 5. No member covers bits 2 to 4.
 */
using PelbeNo.Common.Attributes;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [BitFieldNumberOfBits(8)]
    public struct GameInformationBattleQuestV3BitField : IBitField
    {
        [BitFieldInfo(0, 1)]
        public bool ModifyCurrent { get; set; }
        [BitFieldInfo(1, 1)]
        public bool FireWhileSpawning { get; set; }
        [BitFieldInfo(5, 3)]
        public byte RoleId { get; set; }
    }
}
