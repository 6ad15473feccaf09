/*
 * Tracks JailBreak wins across a player's matches. Completion needs at least MinimumNumberGames
 * wins, and ApplyProgress stores the same count in CurrentValue.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using System.Collections.Generic;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JailBreakVeteran : MatchPlayerCollectionProgressAchievement
    {
        private const int MinimumNumberGames = 10;

        public JailBreakVeteran(SessionMode sessionMode)
            : base(
                AchievementType.JailBreakVeteran,
                AchievementCategoryType.JailBreak,
                DisplayResources.JailBreakVeteranDescription,
                10,
                AchievementType.JailBreakPlayed,
                0,
                10,
                sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> matchPlayers, GameModeType gameModeType)
        {
            // The collection is counted only when the current mode is JailBreak; the count comes
            // from the inherited CountWinnerOfGameModeType, so 9 wins fail and 10 pass.
            return GameModeType.JailBreak.Equals(gameModeType) && CountWinnerOfGameModeType(matchPlayers, GameModeType.JailBreak) >= MinimumNumberGames;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> matchPlayers)
        {
            // Runs for any current mode and uses the same count as CheckComplete, so progress and
            // completion agree.
            CurrentValue = CountWinnerOfGameModeType(matchPlayers, GameModeType.JailBreak);
        }
    }
}
