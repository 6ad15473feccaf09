/*
 * Converts team colors to and from domination bucket colors, and turns a team color into three RGB
 * bytes. The pulse variants are the only ones that map back to team colors.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;

namespace PelbeNo.IO.Ports.Zigbee.Hail.Extensions
{
    public static class TeamColorExtensions
    {
        /// <summary>
        /// Each of the eight named colors maps to its pulse variant. None and any other value fall
        /// back to BluePulse.
        /// </summary>
        public static DominationBucketColor ToDominationBucketColor(this TeamColor color)
        {
            switch (color)
            {
                case TeamColor.Blue:
                    return DominationBucketColor.BluePulse;
                case TeamColor.Green:
                    return DominationBucketColor.GreenPulse;
                case TeamColor.Red:
                    return DominationBucketColor.RedPulse;
                case TeamColor.Yellow:
                    return DominationBucketColor.YellowPulse;
                case TeamColor.Purple:
                    return DominationBucketColor.PurplePulse;
                case TeamColor.White:
                    return DominationBucketColor.WhitePulse;
                case TeamColor.Orange:
                    return DominationBucketColor.OrangePulse;
                case TeamColor.Gray:
                    return DominationBucketColor.GrayPulse;
                default:
                    return DominationBucketColor.BluePulse;
            }
        }
        /// <summary>
        /// Maps to the solid, non-pulsing variant, but unmatched colors, including None, return
        /// BluePulse rather than solid Blue.
        /// </summary>
        public static DominationBucketColor ToDominationBucketSolidColor(this TeamColor color)
        {
            switch (color)
            {
                case TeamColor.Blue:
                    return DominationBucketColor.Blue;
                case TeamColor.Green:
                    return DominationBucketColor.Green;
                case TeamColor.Red:
                    return DominationBucketColor.Red;
                case TeamColor.Yellow:
                    return DominationBucketColor.Yellow;
                case TeamColor.Purple:
                    return DominationBucketColor.Purple;
                case TeamColor.White:
                    return DominationBucketColor.White;
                case TeamColor.Orange:
                    return DominationBucketColor.Orange;
                case TeamColor.Gray:
                    return DominationBucketColor.Gray;
                default:
                    return DominationBucketColor.BluePulse;
            }
        }
        public static TeamColor ToTeamColor(this DominationBucketColor color)
        {
            switch (color)
            {
                case DominationBucketColor.BluePulse:
                    return TeamColor.Blue;
                case DominationBucketColor.GreenPulse:
                    return TeamColor.Green;
                case DominationBucketColor.RedPulse:
                    return TeamColor.Red;
                case DominationBucketColor.YellowPulse:
                    return TeamColor.Yellow;
                case DominationBucketColor.PurplePulse:
                    return TeamColor.Purple;
                case DominationBucketColor.WhitePulse:
                    return TeamColor.White;
                case DominationBucketColor.OrangePulse:
                    return TeamColor.Orange;
                case DominationBucketColor.GrayPulse:
                    return TeamColor.Gray;
                default:
                    return TeamColor.Blue;
            }
        }
        /// <summary>
        /// Returns red, green and blue in that order, three bytes in all. None gives 00 00 00,
        /// Orange gives FF C8 00 and Gray gives 7D 6E 7D. Unlike the bucket mappings, an undefined
        /// enum value throws ArgumentOutOfRangeException instead of falling back to a default.
        /// </summary>
        public static byte[] GetBytes(this TeamColor color)
        {
            byte red = 0;
            byte green = 0;
            byte blue = 0;
            switch (color)
            {
                case TeamColor.None:
                    break;
                case TeamColor.Blue:
                    blue = 0xFF;
                    break;
                case TeamColor.Green:
                    green = 0xFF;
                    break;
                case TeamColor.Red:
                    red = 0xFF;
                    break;
                case TeamColor.Yellow:
                    green = 0xF0;
                    red = 0xFF;
                    break;
                case TeamColor.Purple:
                    red = 0xFF;
                    blue = 0xFF;
                    break;
                case TeamColor.Orange:
                    red = 0xFF;
                    green = 0xC8;
                    break;
                case TeamColor.Gray:
                    red = 0x7D;
                    green = 0x6E;
                    blue = 0x7D;
                    break;
                case TeamColor.White:
                    red = 0xFF;
                    green = 0xF0;
                    blue = 0xFF;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(color), color, null);
            }
            return new[] { red, green, blue };
        }
    }
}
