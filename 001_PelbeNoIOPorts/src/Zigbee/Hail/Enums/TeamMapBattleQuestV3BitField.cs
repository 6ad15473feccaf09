/*
 * Describes an 8-bit team map. Bits 0 to 3 mark teams 0 to 3 as enabled, and bits 4 to 7 mark the
 * same teams as friendly. The two helper methods turn on flags from a list of team ids.
 */
using PelbeNo.Common.Attributes;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    [BitFieldNumberOfBits(8)]
    public struct TeamMapBattleQuestV3BitField : IBitField
    {
        [BitFieldInfo(0, 1)]
        public bool Team0Enabled { get; set; }
        [BitFieldInfo(1, 1)]
        public bool Team1Enabled { get; set; }
        [BitFieldInfo(2, 1)]
        public bool Team2Enabled { get; set; }
        [BitFieldInfo(3, 1)]
        public bool Team3Enabled { get; set; }
        [BitFieldInfo(4, 1)]
        public bool Team0Friendly { get; set; }
        [BitFieldInfo(5, 1)]
        public bool Team1Friendly { get; set; }
        [BitFieldInfo(6, 1)]
        public bool Team2Friendly { get; set; }
        [BitFieldInfo(7, 1)]
        public bool Team3Friendly { get; set; }

        /// <summary>
        /// Sets only the flags for ids 0 to 3 and never clears any. Other ids are ignored, and
        /// repeated ids are harmless. For example, SetEnabledTeams(0, 2, 7) sets bits 0 and 2.
        /// Because this is a struct, calling the method on a copy, such as one returned by a
        /// property, leaves the original unchanged.
        /// </summary>
        public void SetEnabledTeams(params int[] teamIds)
        {
            foreach (var id in teamIds)
            {
                switch (id)
                {
                    case 0:
                        this.Team0Enabled = true;
                        break;
                    case 1:
                        this.Team1Enabled = true;
                        break;
                    case 2:
                        this.Team2Enabled = true;
                        break;
                    case 3:
                        this.Team3Enabled = true;
                        break;
                }
            }          
        }

        /// <summary>
        /// Uses the same rules as SetEnabledTeams but writes bits 4 to 7, so enabled and friendly
        /// flags are set independently.
        /// </summary>
        public void SetFriendlyTeams(params int[] teamIds)
        {
            foreach (var id in teamIds)
            {
                switch (id)
                {
                    case 0:
                        this.Team0Friendly = true;
                        break;
                    case 1:
                        this.Team1Friendly = true;
                        break;
                    case 2:
                        this.Team2Friendly = true;
                        break;
                    case 3:
                        this.Team3Friendly = true;
                        break;
                }
            }
        }
    }
}
