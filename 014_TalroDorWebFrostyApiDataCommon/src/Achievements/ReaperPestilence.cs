/*
 * Awards a Reapers-mode achievement for finishing as top player in at least five Reapers matches,
 * counted across a player's match history, with ApplyProgress storing the running count.
 */
using System;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Languages;
using System.Linq;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ReaperPestilence : MatchPlayerCollectionProgressAchievement
    {
        public ReaperPestilence(SessionMode sessionMode)
            : base(AchievementType.ReaperPestilence,
                AchievementCategoryType.MatchModeReapers,
                DisplayResources.ReaperPestilenceDescription,
                10,
                AchievementType.ReaperPlague,
                0,
                5,
                sessionMode)
        { }

        /// <summary>
        /// Completion needs the current mode to be Reapers and five qualifying matches; each
        /// history entry is filtered by its own match's mode, so four Reaper top finishes plus any
        /// number in other modes stays false.
        /// </summary>
        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            bool isReapers = gameMode == GameModeType.Reapers;
            
            return isReapers ? playerMatches
                                .Where(p => p.MatchTeam.Match.GameModeType == GameModeType.Reapers && p.TopPlayerFinish)
                                .Count() >= 5 : false;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
        {
            CurrentValue = playerMatches.Where(p => p.MatchTeam.Match.GameModeType == GameModeType.Reapers && p.TopPlayerFinish).Count();
        }
    }
}
