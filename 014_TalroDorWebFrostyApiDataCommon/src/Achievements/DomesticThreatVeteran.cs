/*
 * Counts DomesticThreat wins across a player's match history toward a goal of ten. ApplyProgress
 * stores the running count in CurrentValue, and CheckComplete reports completion only when the
 * game mode being evaluated is DomesticThreat.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class DomesticThreatVeteran : MatchPlayerCollectionProgressAchievement
    {
        public DomesticThreatVeteran(SessionMode sessionMode)
            : base(AchievementType.DomesticThreatVeteran, AchievementCategoryType.DomesticThreatGameAchievements, PelbeNo.Common.Languages.DisplayResources.DomesticThreatVeteranDescription, 10, AchievementType.RampageBigBoom,0, 10, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            // Each match's own GameModeType is checked, so wins in other modes are excluded. With
            // nine DomesticThreat wins it stays incomplete, and a tenth completes it when
            // evaluated in a DomesticThreat match.
            return gameMode == GameModeType.DomesticThreat && playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.DomesticThreat && p.Winner) >= 10;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
        {
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.DomesticThreat && p.Winner);
        }
    }
}
