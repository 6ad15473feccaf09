/*
 * Tracks Terminator wins across a player's match history. Both the completion test and the
 * progress value come from the base class's CountWinnerOfGameModeType for the Terminator mode.
 */
using TalroDor.Web.Data.Enums;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class TerminatorVeteran : MatchPlayerCollectionProgressAchievement
    {
        /// <summary>
        /// Completion mark: CheckComplete passes once the counted wins reach 10. Progress is
        /// reported against the MoreAchievementThreshold goal set in the constructor.
        /// </summary>
        private const int MinimunNumberGames = 10;

        public TerminatorVeteran(SessionMode sessionMode)
            : base(
                achievementType: AchievementType.TerminatorVeteran,
                achievementCategoryType: AchievementCategoryType.Terminator,
                description: DisplayResources.TerminatorVeteranDescription,
                achievementValue: DefaultAchievementValue,
                dependency: AchievementType.Terminator,
                currentValue: 0,
                goal: MoreAchievementThreshold,
                sessionMode: sessionMode)
        {
        }

        /// <summary>
        /// The gameModeType argument only gates the check; the count comes from the whole
        /// collection passed in.
        /// </summary>
        public override bool CheckComplete(IEnumerable<MatchPlayer> matchPlayers, GameModeType gameModeType)
        {
            return GameModeType.Terminator.Equals(gameModeType) &&
                    CountWinnerOfGameModeType(matchPlayers, GameModeType.Terminator) >= MinimunNumberGames;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> matchPlayers)
        {
            // Replaces the previous value instead of adding to it.
            CurrentValue = CountWinnerOfGameModeType(matchPlayers, GameModeType.Terminator);
        }
    }
}
