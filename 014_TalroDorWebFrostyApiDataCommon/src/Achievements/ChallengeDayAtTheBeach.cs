/*
 * Decides a match-based challenge: a player earns it with a kill streak of at least seven on
 * legendary difficulty, in any game mode except Elimination, KnockoutControl and War.
 */
using System.Diagnostics.CodeAnalysis;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ChallengeDayAtTheBeach : MatchPlayerAchievementBase
    {
        private const int MinimalKillStreak = 7;

        public ChallengeDayAtTheBeach(SessionMode sessionMode) : base(AchievementType.ChallengeDayAtTheBeach, AchievementCategoryType.Challenge, DisplayResources.ChallengeDayAtTheBeachDescription, 10, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
        {
            // These three modes never qualify, regardless of the player's difficulty or streak.
            if (gameModeType.Equals(GameModeType.Elimination) || gameModeType.Equals(GameModeType.KnockoutControl) || gameModeType.Equals(GameModeType.War))
            {
                return false;
            }

            if (!matchPlayer.DifficultyFlag.IsLegendary())
            {
                return false;
            }

            // Only the single longest streak counts, so a best streak of 6 fails however many
            // kills the player has in total.
            return matchPlayer.LargestKillStreak >= MinimalKillStreak;
        }
    }
}
