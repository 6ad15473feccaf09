/*
 * Awards a SafeCracker win with little time to spare. CheckComplete subtracts the match's actual
 * duration from its maximum, reading both as ticks, and accepts only winners with more than zero
 * and at most fifteen seconds left.
 */
using System;
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SafeCrackerFinalCountdown : MatchPlayerAchievementBase
    {
        public SafeCrackerFinalCountdown(SessionMode sessionMode)
            : base(AchievementType.SafeCrackerFinalCountdown, AchievementCategoryType.SafeCracker, DisplayResources.SafeCrackerFinalCountdownDescription,
            10, AchievementType.GameModeMatch, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            if (mode != GameModeType.SafeCracker)
                return false;

            // Example: MaxDuration 3,000,000,000 ticks (300 s) and ActualDuration 2,900,000,000
            // ticks (290 s) leave 10 seconds, which passes.
            var remainingSeconds = TimeSpan.FromTicks(matchPlayer.MatchTeam.Match.MaxDuration - matchPlayer.MatchTeam.Match.ActualDuration).TotalSeconds;

            // A remainder of exactly zero fails, as does a negative remainder when the actual
            // duration exceeds the maximum.
            return matchPlayer.Winner && remainingSeconds <= 15 && remainingSeconds > 0;
        }
    }
}
