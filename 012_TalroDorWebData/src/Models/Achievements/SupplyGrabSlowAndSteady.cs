/*
 * Completes for a SupplyGrab winner with at most thirty seconds left, where remaining time is
 * MaxDuration minus ActualDuration, converted from ticks to seconds. Tactical sessions map to
 * SupplyGrab identifiers and all other session modes to HungerGames ones.
 */
using System;
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SupplyGrabSlowAndSteady : MatchPlayerAchievementBase
    {
        public SupplyGrabSlowAndSteady(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.SupplyGrabSlowAndSteady : AchievementType.HungerGamesSlowAndSteady, sessionMode == SessionMode.Tactical ? AchievementCategoryType.SupplyGrab : AchievementCategoryType.HungerGames, sessionMode == SessionMode.Tactical ? DisplayResources.SupplyGrabSlowAndSteadyDescription : DisplayResources.HungerGamesSlowAndSteadyDescription,
            10, sessionMode == SessionMode.Tactical ? AchievementType.Respawn : AchievementType.HungerGamesRespawn, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            if (mode != GameModeType.SupplyGrab)
                return false;

            // Example: a 600 s maximum (6,000,000,000 ticks) and a 575 s actual run leave 25
            // seconds, which passes.
            var remainingSeconds = TimeSpan.FromTicks(matchPlayer.MatchTeam.Match.MaxDuration - matchPlayer.MatchTeam.Match.ActualDuration).TotalSeconds;

            // Zero remaining, meaning the match ran to its maximum, fails, as does any negative
            // remainder; exactly 30.0 seconds passes.
            return matchPlayer.Winner && remainingSeconds <= 30 && remainingSeconds > 0;
        }
    }
}
