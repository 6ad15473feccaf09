/*
 * Grants a Domination achievement when the player's team won, their own team landed at least one
 * takeover hit, and the opposing team landed none.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class DominationTotalDomination : MatchPlayerAchievementBase
	{
		public DominationTotalDomination(SessionMode sessionMode) : base(sessionMode == SessionMode.Campaign ? AchievementType.DominationTotalDomination : AchievementType.MultiplayerDominationTotalDomination, AchievementCategoryType.Domination, DisplayResources.DominationTotalDominationDescription, 20, sessionMode == SessionMode.Campaign ? AchievementType.DominationType : AchievementType.MultiplayerDominationType, sessionMode)
		{
		}

		public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
		{
			// Takes the first team in the match whose Id differs from the player's team. With more
			// than two teams, only that one team is compared.
			var enemyTeam = matchPlayer.MatchTeam.Match.MatchTeams.FirstOrDefault(t => t.Id != matchPlayer.MatchTeamId);
			// If no other team is found, there is no opponent to compare with, so the result is
			// false.
			if (enemyTeam == null) return false;
			return gameMode == GameModeType.Domination && enemyTeam.ShotsHitDominationTakeovers == 0 && matchPlayer.MatchTeam.ShotsHitDominationTakeovers > 0 && matchPlayer.Winner;
		}
	}
}
