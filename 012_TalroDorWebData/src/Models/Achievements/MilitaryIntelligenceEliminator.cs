/*
 * Awards 10 points for a MissionIntelligenceMission1 match in which the player made the final kill
 * on at least five opposing players who each died exactly twice. Tactical sessions use the
 * military-intelligence type and category under MasterMi. Other modes use the homework variants
 * under MasterMih.
 */
using System.Linq;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class MilitaryIntelligenceEliminator : MatchPlayerAchievementBase
    {
        public MilitaryIntelligenceEliminator(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Tactical ? AchievementType.MiEliminator : AchievementType.MihEliminator, 
                sessionMode == SessionMode.Tactical
                    ? AchievementCategoryType.MilitaryIntelligenceEliminator
                    : AchievementCategoryType.Bookworm,
                sessionMode == SessionMode.Tactical ? DisplayResources.MilitaryIntelEliminatorDescription : DisplayResources.MissingHomeworkEliminatorDescription,
                10,
                sessionMode == SessionMode.Tactical ? AchievementType.MasterMi : AchievementType.MasterMih, 
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // A player with fewer than five kills returns false at once, skipping the event scan.
            if (value.Kills < 5)
            {
                return false;
            }

            // Enemies are the players on every team other than the player's own whose Deaths equal
            // 2.
            var enemies = value.MatchTeam.Match.MatchTeams
                .Where(x => x != value.MatchTeam)
                .SelectMany(x => x.MatchPlayers)
                .Where(x => x.Deaths == 2);

            int oneShotOneKillCounter = 0;
            foreach (MatchPlayer matchPlayer in enemies)
            {
                // Each enemy's hits are ordered by SecondsFromStart, so Last picks the latest
                // killing hit, and that hit's shooter decides who gets the credit.
                MatchEventHit lastHit = matchPlayer.MatchEvents
                    .OfType<MatchEventHit>()
                    .OrderBy(x => x.SecondsFromStart)
                    .Last(x => x.WasKilled);

                if (lastHit != null && lastHit.ShooterMatchPlayerId == value.PlayerId)
                {
                    oneShotOneKillCounter++;
                }
            }

            // The mode is only tested here, after the count, so five qualifying enemies in another
            // mode still return false.
            return gameMode == GameModeType.MissionIntelligenceMission1 &&
                   (oneShotOneKillCounter >= 5);
        }
    }
}
