/*
 * Defines three Juggernaut mastery achievements: winning ten JuggernautLethalGames matches over
 * time, winning one, and being killed three times by the Juggernaut in one match. Tactical session
 * mode selects the RoboticsSabotage types and parent, and any other mode the HumanityLethal ones.
 * Each check returns false outside JuggernautLethalGames. The veteran's progress is a win count
 * kept in CurrentValue, which ApplyProgress refreshes without testing the current mode.
 */
using System.Linq;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	public class JuggernautVeteran : MatchPlayerCollectionProgressAchievement
	{
		public JuggernautVeteran(SessionMode sessionMode)
			: base(sessionMode == SessionMode.Tactical ? AchievementType.RoboticsSabotageVeteran : AchievementType.HumanityLethalVeteran,
				AchievementCategoryType.JuggernautMastery,
				DisplayResources.JuggernautVeteranDescription, 10,
				sessionMode == SessionMode.Tactical ? AchievementType.RoboticsSabotageMastery : AchievementType.HumanityLethalMastery,
				0, 10, sessionMode) { }

		public override bool CheckComplete(System.Collections.Generic.IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
		{
			if (gameMode != GameModeType.JuggernautLethalGames)
				return false;

			// Example: 10 JuggernautLethalGames wins complete it; 9 such wins plus any number of
			// wins in other modes do not.
			return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.JuggernautLethalGames && p.Winner) >= 10;
		}

		public override void ApplyProgress(System.Collections.Generic.IEnumerable<MatchPlayer> playerMatches)
		{
			CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.JuggernautLethalGames && p.Winner);
		}
	}

	public class JuggernautVictory : MatchPlayerAchievementBase
	{
		public JuggernautVictory(SessionMode sessionMode)
			: base(sessionMode == SessionMode.Tactical ? AchievementType.RoboticsSabotageVictory : AchievementType.HumanityLethalVictory,
				AchievementCategoryType.JuggernautMastery,
				DisplayResources.JuggernautVictoryDescription, 10,
				sessionMode == SessionMode.Tactical ? AchievementType.RoboticsSabotageMastery : AchievementType.HumanityLethalMastery,
				sessionMode) { }

		public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
		{
			if (gameMode != GameModeType.JuggernautLethalGames)
				return false;

			// Any win in a JuggernautLethalGames match completes it, whatever role the player
			// held.
			return matchPlayer.Winner;
		}
	}

	public class JuggernautZergRush : MatchPlayerAchievementBase
	{
		public JuggernautZergRush(SessionMode sessionMode)
			: base(sessionMode == SessionMode.Tactical ? AchievementType.RoboticsSabotageZergRush : AchievementType.HumanityLethalZergRush,
				AchievementCategoryType.JuggernautMastery,
				DisplayResources.JuggernautZergRushDescription, 10,
				sessionMode == SessionMode.Tactical ? AchievementType.RoboticsSabotageMastery : AchievementType.HumanityLethalMastery,
				sessionMode) { }

		public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
		{
			if (gameMode != GameModeType.JuggernautLethalGames)
				return false;

			MatchPlayer juggernaut = null;

			// Takes the first Juggernaut-role player found, scanning teams in order; with no
			// Juggernaut the method returns false.
			foreach (MatchTeam matchTeam in matchPlayer.MatchTeam.Match.MatchTeams)
			{
				juggernaut = matchTeam.MatchPlayers.FirstOrDefault(mp => mp.RoleType == RoleType.Juggernaut);
				if (juggernaut != null)
					break;
			}
			if (juggernaut == null)
				return false;
			// count how often the juggernaut killed us
			var juggernautHits = matchPlayer.MatchEvents.OfType<MatchEventHit>()
								  .Count(e => e.WasKilled && e.ShooterMatchPlayerId == juggernaut.PlayerId);

			return juggernautHits >= 3;
		}
	}
}
