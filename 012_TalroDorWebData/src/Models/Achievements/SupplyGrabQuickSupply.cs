/*
 * Completes for a SupplyGrab winner whose match lasted sixty seconds or less. Type, category,
 * description and parent are chosen by whether the session is Tactical.
 */
using System;
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SupplyGrabQuickSupply : MatchPlayerAchievementBase
    {
        public SupplyGrabQuickSupply(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.SupplyGrabQuickSupply : AchievementType.HungerGamesQuickSupply, sessionMode == SessionMode.Tactical ? AchievementCategoryType.SupplyGrab : AchievementCategoryType.HungerGames, sessionMode == SessionMode.Tactical ? DisplayResources.SupplyGrabQuickSupplyDescription : DisplayResources.HungerGamesQuickSupplyDescription,
            10, sessionMode == SessionMode.Tactical ? AchievementType.Respawn : AchievementType.HungerGamesRespawn, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            if (mode != GameModeType.SupplyGrab)
                return false;

            // new TimeSpan(ticks) reads ActualDuration as 100 ns ticks, the same as FromTicks. For
            // example, 600,000,000 ticks is exactly 60 seconds and passes, while 600,000,001 ticks
            // fails.
            return matchPlayer.Winner && new TimeSpan(matchPlayer.MatchTeam.Match.ActualDuration).TotalSeconds <= 60;
        }
    }
}
