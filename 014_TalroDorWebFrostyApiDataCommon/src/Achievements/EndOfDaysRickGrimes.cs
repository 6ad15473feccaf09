/*
 * Grants an End of Days achievement for a match with at least 40 shots hit, at least 3 kills and
 * no deaths. The hit and kill counts are public constants.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class EndOfDaysRickGrimes : MatchPlayerAchievementBase
	{
		public const int ZombieHitsNeeded = 40;
		public const int ZombieKillsNeeded = 3;

		public EndOfDaysRickGrimes(SessionMode sessionMode) : base(AchievementType.EndOfDaysRickGrimes, AchievementCategoryType.EndOfDays, DisplayResources.EndOfDaysRickGrimesDescription, 10, AchievementType.EndOfDaysModes, sessionMode)
		{
		}

		public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
		{
			if (gameMode != GameModeType.EndOfDays) return false;
			var zombieHitsAmount = matchPlayer.ShotsHit;
			var zombieKillsAmount = matchPlayer.Kills;
			// A single death fails the award, however many hits and kills the player has.
			bool deathsAmount = matchPlayer.Deaths == 0;
			return zombieHitsAmount >= ZombieHitsNeeded && zombieKillsAmount >= ZombieKillsNeeded && deathsAmount;
		}
	}
}
