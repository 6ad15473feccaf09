/*
 * Maps each winning mode to a feature component name, sorting the modes into three groups: basic,
 * match-mode and test.
 */
using System;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;

namespace TalroDor.Windows.ViewModels.Extensions
{
    public static class WinningModeFeatureComponentExtension
    {
        public static string ToFeatureComponent(this WinningMode winningMode)
        {
            // Example: Sniper falls in the second group and yields "MatchModeFeature"; Infected
            // yields "TestFeature".
            switch (winningMode)
            {
                case WinningMode.Manual:
                case WinningMode.LastTeamStanding:
                case WinningMode.LastManStanding:
                    return "BasicFeature";
                case WinningMode.DominationBox:
                case WinningMode.HellsBells:
                case WinningMode.TeamDeathmatch:
                case WinningMode.Tickets:
                case WinningMode.Alamo:
                case WinningMode.Borg:
                case WinningMode.BlackhawkDown:
                case WinningMode.Juggernaut:
                case WinningMode.JudgeDredd:
                case WinningMode.Sniper:
                case WinningMode.WhackAMole:
                case WinningMode.ReconRun:
                case WinningMode.BigBoss:
                    return "MatchModeFeature";
                case WinningMode.Terminator:
                case WinningMode.JailBreak:
                case WinningMode.Infected:
                    return "TestFeature";
            }
            // Any value not listed, such as a newly added mode or an undefined cast value, throws
            // ArgumentOutOfRangeException instead of falling into a group.
            throw new ArgumentOutOfRangeException("winningMode");
        }
    }
}
