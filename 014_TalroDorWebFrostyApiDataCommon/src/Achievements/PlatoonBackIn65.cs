/*
 * Completes during a platoon game when the player's match history shows more than one platoon win
 * within the same facility session.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using System.Collections.Generic;
    using System.Linq;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class PlatoonBackIn65 : MatchPlayerCollectionAchievement
    {
        public PlatoonBackIn65(SessionMode sessionMode)
            : base(AchievementType.PlatoonBackIn65, AchievementCategoryType.PlatoonOverall, DisplayResources.PlatoonBackIn65Description, 10, AchievementType.PlatoonOverall, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            // A null history returns false here instead of reaching the query below.
            if (gameMode != GameModeType.Platoon || playerMatches == null)
            {
                return false;
            }

            // Platoon wins are grouped by the facility session of their match, giving one group
            // per session.
            var matchPlayers = playerMatches.Where(p => p.MatchTeam.Match.GameModeType == GameModeType.Platoon && p.Winner).GroupBy(m => m.MatchTeam.Match.FacilitySessionId).ToList();

            // Example: two platoon wins in session A and one in session B completes through A,
            // while one win per session does not.
            return matchPlayers.Any(m => m.Count() > 1);
        }
    }
}
