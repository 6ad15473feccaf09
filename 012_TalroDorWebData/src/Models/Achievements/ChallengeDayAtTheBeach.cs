/*
 * Per-match Challenge achievement. It completes when a player on legendary difficulty reaches a
 * largest kill streak of at least 7 in any mode other than Training, TeamBattle or
 * ChallengerVsChallenger.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
	using PelbeNo.Common.Enums;
	using PelbeNo.Common.Extensions;

	using PelbeNo.Common.Languages;

	using Enums;

	public class ChallengeDayAtTheBeach : MatchPlayerAchievementBase
	{
		private const int MinimalKillStreak = 7;
		public ChallengeDayAtTheBeach(SessionMode sessionMode)
			: base(AchievementType.ChallengeDayAtTheBeach, AchievementCategoryType.Challenge, DisplayResources.ChallengeDayAtTheBeachDescription, 10, null, sessionMode)
				{
				}

		public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
		{
			// The mode is checked first, so excluded modes return false without the player being
			// inspected.
			if (gameModeType.Equals(GameModeType.Training) || gameModeType.Equals(GameModeType.TeamBattle) || gameModeType.Equals(GameModeType.ChallengerVsChallenger))
			{
				return false;
			}

			if (!matchPlayer.DifficultyFlag.IsLegendary())
			{
				return false;
			}

			// A largest streak of 7 completes and 6 does not.
			return matchPlayer.LargestKillStreak >= MinimalKillStreak;
		}
	}
}
