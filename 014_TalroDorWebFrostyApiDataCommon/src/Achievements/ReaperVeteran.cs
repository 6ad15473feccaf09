/*
 * Tracks a Reapers-mode achievement for winning ten Reapers matches: CheckComplete decides
 * completion from the match history, and ApplyProgress records how many qualifying wins that
 * history holds.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ReaperVeteran : MatchPlayerCollectionProgressAchievement
    {
        public ReaperVeteran(SessionMode sessionMode)
            : base(AchievementType.ReaperVeteran,
                AchievementCategoryType.MatchModeReapers,
                DisplayResources.ReaperVeteranDescription,
                10,
                AchievementType.ReaperPlague,
                0,
                10,
                sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            bool isReapers = gameMode == GameModeType.Reapers;

            return isReapers ? playerMatches
                                .Where(p => p.MatchTeam.Match.GameModeType == GameModeType.Reapers && p.Winner)
                                .Count() >= 10 : false;
        }

        /// <summary>
        /// Unlike CheckComplete, this ignores the current game mode, so progress is refreshed after
        /// a match in any mode; twelve Reaper wins assigns the raw count 12.
        /// </summary>
        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
        {
            CurrentValue = playerMatches.Where(p => p.MatchTeam.Match.GameModeType == GameModeType.Reapers && p.Winner).Count();
        }
    }
}
