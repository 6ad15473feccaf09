/*
 * Tracks how many End of Days matches a player has played. The base class's
 * CountPlayedOfGameModeType supplies both the progress value and the completion test.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class EndOfDaysVeteran : MatchPlayerCollectionProgressAchievement
	{
		/// <summary>
		/// This value is passed to the base after the 0 and is also the completion threshold, so
		/// changing it moves both together.
		/// </summary>
		const int MinimumNumberGames = 5;

		public EndOfDaysVeteran(SessionMode sessionMode) : base(AchievementType.EndOfDaysVeteran, AchievementCategoryType.EndOfDays, DisplayResources.EndOfDaysVeteranDescription, 10, AchievementType.EndOfDaysModes, 0, MinimumNumberGames, sessionMode)
		{
		}

		public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> matchPlayers, GameModeType gameModeType)
		{
			// Returns false for any other mode, even when 5 or more End of Days matches were
			// played.
			return GameModeType.EndOfDays.Equals(gameModeType) && CountPlayedOfGameModeType(matchPlayers, GameModeType.EndOfDays) >= MinimumNumberGames;
		}

		public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> matchPlayers)
		{
			CurrentValue = CountPlayedOfGameModeType(matchPlayers, GameModeType.EndOfDays);
		}
	}
}
