/*
 * Completes on any match lasting at least one minute in which the player never died.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralImStayingAlive : MatchPlayerAchievementBase
    {
        public GeneralImStayingAlive(SessionMode sessionMode) : base(AchievementType.GeneralImStayingAlive, AchievementCategoryType.General, DisplayResources.GeneralImStayingAliveDescription, 20, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // ActualDuration is read as ticks, where one minute is 600,000,000 ticks, so a
            // 59-second match fails even with zero deaths.
            return TimeSpan.FromTicks(matchPlayer.MatchTeam.Match.ActualDuration).TotalMinutes >= 1 && matchPlayer.Deaths == 0;
        }
    }
}
