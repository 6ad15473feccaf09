/*
 * Maps winning modes to feature component names and exposes the set of best-of modes counted as
 * special custom modes. ToFeatureComponent treats free play, goal and timed settings as basic, and
 * single round plus best-of modes up to BestOf35 as match mode. It throws for every other value.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Common.Extensions
{
    public static class WinningModeFeatureComponentExtension
    {
        /// <summary>
        /// Holds the odd best-of counts from 1 to 101, 51 entries in all; from BestOf37 upward they
        /// have no case in ToFeatureComponent, which throws for them.
        /// </summary>
        public static WinningMode[] SpecialCustomWinningModes =
        {
            WinningMode.BestOf1,
            WinningMode.BestOf3,
            WinningMode.BestOf5,
            WinningMode.BestOf7,
            WinningMode.BestOf9,
            WinningMode.BestOf11,
            WinningMode.BestOf13,
            WinningMode.BestOf15,
            WinningMode.BestOf17,
            WinningMode.BestOf19,
            WinningMode.BestOf21,
            WinningMode.BestOf23,
            WinningMode.BestOf25,
            WinningMode.BestOf27,
            WinningMode.BestOf29,
            WinningMode.BestOf31,
            WinningMode.BestOf33,
            WinningMode.BestOf35,
            WinningMode.BestOf37,
            WinningMode.BestOf39,
            WinningMode.BestOf41,
            WinningMode.BestOf43,
            WinningMode.BestOf45,
            WinningMode.BestOf47,
            WinningMode.BestOf49,
            WinningMode.BestOf51,
            WinningMode.BestOf53,
            WinningMode.BestOf55,
            WinningMode.BestOf57,
            WinningMode.BestOf59,
            WinningMode.BestOf61,
            WinningMode.BestOf63,
            WinningMode.BestOf65,
            WinningMode.BestOf67,
            WinningMode.BestOf69,
            WinningMode.BestOf71,
            WinningMode.BestOf73,
            WinningMode.BestOf75,
            WinningMode.BestOf77,
            WinningMode.BestOf79,
            WinningMode.BestOf81,
            WinningMode.BestOf83,
            WinningMode.BestOf85,
            WinningMode.BestOf87,
            WinningMode.BestOf89,
            WinningMode.BestOf91,
            WinningMode.BestOf93,
            WinningMode.BestOf95,
            WinningMode.BestOf97,
            WinningMode.BestOf99,
            WinningMode.BestOf101
        };

        /// <summary>
        /// Example: BestOf7 gives MatchModeFeature, TimedSetting gives BasicFeature, and BestOf37
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public static string ToFeatureComponent(this WinningMode winningMode)
        {
            switch (winningMode)
            {
                case WinningMode.None: // None is Free Play which is basic.
                case WinningMode.GoalSetting:
                case WinningMode.TimedSetting: return "BasicFeature";

                case WinningMode.SingleRound:
                case WinningMode.BestOf1:
                case WinningMode.BestOf3:
                case WinningMode.BestOf5:
                case WinningMode.BestOf7:
                case WinningMode.BestOf9:
                case WinningMode.BestOf11:
                case WinningMode.BestOf13:
                case WinningMode.BestOf15:
                case WinningMode.BestOf17:
                case WinningMode.BestOf19:
                case WinningMode.BestOf21:
                case WinningMode.BestOf23:
                case WinningMode.BestOf25:
                case WinningMode.BestOf27:
                case WinningMode.BestOf29:
                case WinningMode.BestOf31:
                case WinningMode.BestOf33:
                case WinningMode.BestOf35: return "MatchModeFeature";
                default: throw new ArgumentOutOfRangeException(nameof(winningMode));
            }
        }
    }
}
