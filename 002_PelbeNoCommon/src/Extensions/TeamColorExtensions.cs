/*
 * Maps team colors, or team numbers, to fixed LedColor values held in one static table.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Utility;

namespace PelbeNo.Common.Extensions
{
    public static class TeamColorExtensions
    {
        private static Dictionary<TeamColor, LedColor> _teamColorToInvictusLedColor =
            new Dictionary<TeamColor, LedColor>
            {
                { TeamColor.None, new LedColor(250, 250, 250) },
                { TeamColor.Red, new LedColor(250, 000, 000) },
                { TeamColor.Green, new LedColor(000, 250, 000) },
                { TeamColor.Purple, new LedColor(125, 000, 250) },
                { TeamColor.Blue, new LedColor(0, 000, 250) },
                { TeamColor.Yellow, new LedColor(250, 250, 000) },
                { TeamColor.Orange, new LedColor(250, 125, 000) },
                { TeamColor.Grey, new LedColor(200, 200, 200) },
                { TeamColor.White, new LedColor(250, 250, 250) }
            };

        public static LedColor ToBaseLedColor(this byte teamNumber)
        {
            // Picks by position among the table's values in the order the dictionary enumerates
            // them. teamNumber 10 gives index 2, and with nine entries, index 8 is never reached
            // by number.
            var invictusLedColors = _teamColorToInvictusLedColor.Values.ToList();
            return invictusLedColors[teamNumber % 8];
        }

        public static LedColor ToBaseLedColor(this TeamColor color)
        {
            // A TeamColor missing from the table throws KeyNotFoundException.
            return _teamColorToInvictusLedColor[color];
        }
    }
}
