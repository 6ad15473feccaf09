/*
 * Awards an Elimination achievement to a winner of a match that lasted no more than two minutes.
 * Tactical session mode picks the Tactical type and Tactical parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class EliminationFullOnAssault : MatchPlayerAchievementBase
    {
        public EliminationFullOnAssault(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.EliminationFullOnAssaultTactical : AchievementType.EliminationFullOnAssault, AchievementCategoryType.Elimination, DisplayResources.EliminationFullOnAssaultDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.EliminationTactical : AchievementType.Elimination, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Elimination || !matchPlayer.Winner)
                return false;

            if (matchPlayer.Winner)
                return new TimeSpan(matchPlayer.MatchTeam.Match.ActualDuration).TotalSeconds <= 120;

            return false;
        }
    }
}
