/*
 * Grants an End of Days achievement when a single match gives the player at least 30 shots hit and
 * at least 2 kills. Both thresholds are public constants.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class EndOfDaysNegan : MatchPlayerAchievementBase
	{
		public const int ZombieHitsNeeded = 30;
		public const int ZombieKillsNeeded = 2;

		public EndOfDaysNegan(SessionMode sessionMode) : base(AchievementType.EndOfDaysNegan, AchievementCategoryType.EndOfDays, DisplayResources.EndOfDaysNeganDescription, 10, AchievementType.EndOfDaysModes, sessionMode)
		{
		}

		public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
		{
			if (gameMode != GameModeType.EndOfDays) return false;
			var zombieHitsAmount = matchPlayer.ShotsHit;
			var zombieKillsAmount = matchPlayer.Kills;
			// Both limits are inclusive: 30 hits with 2 kills passes, while 29 hits or 1 kill
			// fails.
			return zombieHitsAmount >= ZombieHitsNeeded && zombieKillsAmount >= ZombieKillsNeeded;
		}
	}
}
