/*
 * Grants a Rush-mode achievement to an attacking player whose team won while that player made no
 * Rush captures.
 */
using System;
using PelbeNo.Common.Enums;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class RushBunkerBunny : MatchPlayerAchievementBase
    {
        public RushBunkerBunny(SessionMode sessionMode)
            : base(
                  AchievementType.RushBunkerBunny,
                  AchievementCategoryType.MatchModeRush,
                  DisplayResources.RushBunkerBunnyDescription,
                  10,
                  AchievementType.RushAssault,
                  sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // The attackers check lower-cases and trims the team name; a winning attacker with one
            // capture fails, as does a capture-less player on the defending side.
            return gameMode == GameModeType.Rush
                && value.ShotsHitRushCaptures == 0
                && value.MatchTeam.Name.ToLower().Trim() == "attackers"
                && value.Winner;
        }
    }
}
