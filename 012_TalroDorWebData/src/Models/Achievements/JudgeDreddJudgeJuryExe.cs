/*
 * Defines the Judge Dredd mastery achievements, each judged from one match player or from a
 * player's match history. In tactical session mode every constructor picks the JudgeDredd types
 * with the JudgeDreddMastery parent, and in any other mode the DarkGames types with their parent,
 * while the category stays JudgeDreddMastery. Every check returns false unless the game mode
 * passed in is JudgeDreddDarkGames, so the same instances can be run against matches of any mode.
 */
using System.Linq;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
	public class JudgeDreddJudgeJuryExe : MatchPlayerAchievementBase
	{
		public JudgeDreddJudgeJuryExe(SessionMode sessionMode)
			: base(sessionMode == SessionMode.Tactical ? AchievementType.JudgeDreddJudgeJuryExe :
				AchievementType.DarkGamesJudgeJuryExe,
				AchievementCategoryType.JudgeDreddMastery,
				DisplayResources.JudgeDreddJudgeJuryExeDescription, 10,
					sessionMode == SessionMode.Tactical ? AchievementType.JudgeDreddMastery : AchievementType.DarkGamesMastery,
					sessionMode) { }

		/// <summary>
		/// Completes on at least 10 kills within the single match described by value; kills from
		/// earlier matches do not add up here.
		/// </summary>
		public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
		{
			return gameMode == GameModeType.JudgeDreddDarkGames && value.Kills >= 10;
		}
	}

	public class JudgeDreddMvp : MatchPlayerAchievementBase
	{
		public JudgeDreddMvp(SessionMode sessionMode)
			: base(sessionMode == SessionMode.Tactical ? AchievementType.JudgeDreddMvp : AchievementType.DarkGamesMvp,
				AchievementCategoryType.JudgeDreddMastery,
				DisplayResources.JudgeDreddMvpDescription, 10,
				sessionMode == SessionMode.Tactical ? AchievementType.JudgeDreddMastery : AchievementType.DarkGamesMastery,
				sessionMode) { }

		public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
		{
			return gameMode == GameModeType.JudgeDreddDarkGames && value.TopPlayerFinish;
		}
	}

	public class JudgeDreddPrepareToBeJudged : MatchPlayerAchievementBase
	{
		public JudgeDreddPrepareToBeJudged(SessionMode sessionMode)
			: base(sessionMode == SessionMode.Tactical ? AchievementType.JudgeDreddPrepareToBeJudged : AchievementType.DarkGamesPrepareToBeJudged,
				AchievementCategoryType.JudgeDreddMastery,
				DisplayResources.JudgeDreddPrepareToBeJudgedDescription, 10,
				sessionMode == SessionMode.Tactical ? AchievementType.JudgeDreddMastery : AchievementType.DarkGamesMastery,
				sessionMode) { }

		public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
		{
			if (gameMode != GameModeType.JudgeDreddDarkGames)
				return false;

			// Gathers the PlayerId of every player holding the JudgeDredd role across all teams of
			// this player's match, including the player's own team.
			int[] judgeDredds = matchPlayer.MatchTeam.Match.MatchTeams
				.SelectMany(x => x.MatchPlayers.Where(n => n.RoleType == RoleType.JudgeDredd))
				.Select(x => x.PlayerId).ToArray();

			if (!judgeDredds.Any())
				return false;

			// Completes when any of this player's hits is a kill whose ShooterMatchPlayerId equals
			// one of the gathered ids; hits that did not kill are ignored.
			return matchPlayer.MatchEventHits.Any(x => x.WasKilled && judgeDredds.Any(n => n == x.ShooterMatchPlayerId));
		}
	}

	public class JudgeDreddVeteran : MatchPlayerCollectionProgressAchievement
	{
		public JudgeDreddVeteran(SessionMode sessionMode)
			: base(sessionMode == SessionMode.Tactical ? AchievementType.JudgeDreddVeteran : AchievementType.DarkGamesVeteran,
				AchievementCategoryType.JudgeDreddMastery,
				DisplayResources.JudgeDreddVeteranDescription, 10,
				sessionMode == SessionMode.Tactical ? AchievementType.JudgeDreddMastery : AchievementType.DarkGamesMastery,
				0, 10, sessionMode) { }

		public override bool CheckComplete(System.Collections.Generic.IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
		{
			if (gameMode != GameModeType.JudgeDreddDarkGames)
				return false;

			// Counts wins across the whole history passed in, but only wins from
			// JudgeDreddDarkGames matches, so wins in other modes never count. Example: 9 such
			// wins and 4 in other modes give 9, one short of the threshold.
			return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.JudgeDreddDarkGames && p.Winner) >= 10;
		}

		public override void ApplyProgress(System.Collections.Generic.IEnumerable<MatchPlayer> playerMatches)
		{
			// Uses the same filter as CheckComplete but does not test the current game mode, so
			// progress is refreshed whatever mode triggered the call.
			CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.JudgeDreddDarkGames && p.Winner);
		}
	}

	public class JudgeDreddVictory : MatchPlayerAchievementBase
	{
		public JudgeDreddVictory(SessionMode sessionMode)
			: base(sessionMode == SessionMode.Tactical ? AchievementType.JudgeDreddVictory : AchievementType.DarkGamesVictory,
				AchievementCategoryType.JudgeDreddMastery,
				DisplayResources.JudgeDreddVictoryDescription, 10,
				sessionMode == SessionMode.Tactical ? AchievementType.JudgeDreddMastery : AchievementType.DarkGamesMastery,
				sessionMode) { }

		public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
		{
			if (gameMode != GameModeType.JudgeDreddDarkGames)
				return false;

			return matchPlayer.Winner;
		}
	}
}
