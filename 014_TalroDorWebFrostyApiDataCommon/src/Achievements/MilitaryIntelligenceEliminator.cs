/*
 * Awards an eliminator achievement in the military intelligence family for arena sessions, or in
 * the missing homework family otherwise. It passes when the player made the final kill of at least
 * five opponents who each died exactly twice.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using System.Linq;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MilitaryIntelligenceEliminator : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Arena sessions get the military intelligence type, category, description and parent, and
        /// any other session mode gets the homework counterparts.
        /// </summary>
        public MilitaryIntelligenceEliminator(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Arena ? AchievementType.MilitaryIntelligenceEliminator : AchievementType.HomeworkEliminator, 
                sessionMode == SessionMode.Arena ? AchievementCategoryType.MilitaryIntelligenceOverall : AchievementCategoryType.MissingHomeworkOverall, 
                sessionMode == SessionMode.Arena ? DisplayResources.MilitaryIntelEliminatorDescription : DisplayResources.MissingHomeworkEliminatorDescription, 
                10, 
                sessionMode == SessionMode.Arena ? AchievementType.MilitaryIntelligenceOverall : AchievementType.MissingHomeworkOverall, 
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // Fewer than five kills cannot give five credited final kills, so the scan below is
            // skipped.
            if (value.Kills < 5)
            {
                return false;
            }

            var teams = value.MatchTeam.Match.MatchTeams.Where(x => x != value.MatchTeam);
            // Only players on the other teams with exactly two deaths are considered.
            var teamPlayers = teams.SelectMany(x => x.MatchPlayers).Where(x => x.Deaths == 2);
            var count = 0;
            foreach (var teamPlayer in teamPlayers)
            {
                // Sorting by seconds from start and taking the last killing hit picks that
                // opponent's most recent death. An opponent with no killing hit yields null and is
                // skipped.
                var playerHit = teamPlayer.MatchEvents.OfType<MatchEventHitTransportModel>().OrderBy(x => x.SecondsFromStart).LastOrDefault(x => x.WasKilled);
                if (playerHit != null && playerHit.ShooterMatchPlayerId == value.PlayerId)
                {
                    count++;
                }
            }

            // The game mode is checked only here, after the scan. Example: six kills with five
            // credited final kills in a military intelligence match completes, and four credited
            // does not.
            return gameMode == GameModeType.MilitaryIntelligence && count >= 5;
        }
    }
}
