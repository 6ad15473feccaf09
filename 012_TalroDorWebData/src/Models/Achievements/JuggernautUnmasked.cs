/*
 * Defines the achievement for killing the Juggernaut in a JuggernautLethalGames match. It finds
 * the Juggernaut among the match's teams, then compares the shooter of that player's kill with the
 * current player.
 */
using System.Linq;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	public class JuggernautUnmasked : MatchPlayerAchievementBase
	{
		public JuggernautUnmasked(SessionMode sessionMode)
			: base(sessionMode == SessionMode.Tactical ? AchievementType.RoboticsSabotageUnmasked : AchievementType.HumanityLethalUnmasked,
				AchievementCategoryType.JuggernautMastery,
				DisplayResources.JuggernautUnmaskedDescription, 10,
				sessionMode == SessionMode.Tactical ? AchievementType.RoboticsSabotageMastery : AchievementType.HumanityLethalMastery,
				sessionMode) { }

		public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
		{
			if (gameMode != GameModeType.JuggernautLethalGames)
				return false;

			MatchPlayer juggernaut = null;

			// Teams are scanned in order and the first Juggernaut-role player found is taken; any
			// further Juggernaut is ignored.
			foreach (MatchTeam matchTeam in matchPlayer.MatchTeam.Match.MatchTeams)
			{
				juggernaut = matchTeam.MatchPlayers.FirstOrDefault(mp => mp.RoleType == RoleType.Juggernaut);
				if (juggernaut != null)
					break;
			}
			if (juggernaut == null)
				return false;
			// check if we killed the juggernaut
			var juggernautHit = juggernaut.MatchEvents.OfType<MatchEventHit>()
								  .FirstOrDefault(j => j.WasKilled);

			// Only the Juggernaut's first recorded kill counts; with no kill the null shooter id
			// never equals PlayerId, so the result is false.
			return juggernautHit?.ShooterMatchPlayerId == matchPlayer.PlayerId;
		}
	}
}
