/*
 * Decides an End of Days achievement from the player's deaths, their teammates' deaths and the
 * team's killing hits. The type and group are fixed, and the session mode is only passed on to the
 * base.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class EndOfDaysDarylDixon : MatchPlayerAchievementBase
	{
		public EndOfDaysDarylDixon(SessionMode sessionMode) : base(AchievementType.EndOfDaysDarylDixon, AchievementCategoryType.EndOfDays, DisplayResources.EndOfDaysDarylDixonDescription, 10, AchievementType.EndOfDaysModes, sessionMode)
		{
		}

		public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
		{
			if (gameMode != GameModeType.EndOfDays) return false;
			// A player with zero deaths qualifies at once, before any team data is read.
			bool anyMatchPlayer = matchPlayer.Deaths == 0;
			if (anyMatchPlayer)
			{
				return true;
			}
			// At this point the player has died, so any teammate with zero deaths makes the result
			// false.
			bool allMatchPlayers = matchPlayer.MatchTeam.MatchPlayers.Any(x => x.Deaths == 0);
			if (allMatchPlayers) return false;
			// Collects the hits of every player on the team that are flagged WasKilled.
			var MatchZombieHits = matchPlayer.MatchTeam.MatchPlayers.SelectMany(y => y.MatchEventHits).Where(x => x.WasKilled).ToList();
			if (!MatchZombieHits.Any(x => x.WasKilled))
			{
				return matchPlayer.Deaths == 0;
			}
			// Picks the killing hit with the greatest SecondsFromStart. The player qualifies only
			// if that last hit was theirs: with hits at 40 and 95 seconds, only the owner of the
			// 95-second hit qualifies.
			var maxTimeDeltaHit = MatchZombieHits.Aggregate((x, max) => x.SecondsFromStart > max.SecondsFromStart ? x : max);
			var killerId = maxTimeDeltaHit.MatchPlayerId;
			return killerId == matchPlayer.Id;
		}
	}
}
