/*
 * Awards a per-match achievement in any game mode to a player who ended a match lasting at least
 * one minute with zero deaths.
 */
using TalroDor.Web.Data.Enums;
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralImStayingAlive : MatchPlayerAchievementBase
    {
        public GeneralImStayingAlive(SessionMode sessionMode) : base(AchievementType.ImStayingAlive, AchievementCategoryType.General, DisplayResources.GeneralImStayingAliveDescription, 20, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // ActualDuration is read as ticks, and one minute is 600,000,000 ticks. A 59-second
            // match therefore fails even with no deaths.
            return TimeSpan.FromTicks(matchPlayer.MatchTeam.Match.ActualDuration).TotalMinutes >= 1 && matchPlayer.Deaths == 0;
        }
    }
}
