/*
 * Grants an End of Days achievement once a player lands at least 20 shots in a single End of Days
 * match. There is no condition on kills or deaths.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class EndOfDaysTheGovernor : MatchPlayerAchievementBase
	{
		public const int ZombieHitsNeeded = 20;

		public EndOfDaysTheGovernor(SessionMode sessionMode) : base(AchievementType.EndOfDaysTheGovernor, AchievementCategoryType.EndOfDays, DisplayResources.EndOfDaysTheGovernorDescription, 10, AchievementType.EndOfDaysModes, sessionMode)
		{
		}

		public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
		{
			if (gameMode != GameModeType.EndOfDays) return false;
			var zombieHitsAmount = matchPlayer.ShotsHit;
			// The limit is inclusive, so exactly 20 hits qualifies.
			return zombieHitsAmount >= ZombieHitsNeeded;
		}
	}
}
