/*
 * Counts a player's won Elimination matches. ApplyProgress stores that count in CurrentValue, and
 * CheckComplete reports completion at 10 or more, the same 10 passed to the base after the 0.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class EliminationVeteran : MatchPlayerCollectionProgressAchievement
	{
		public EliminationVeteran(SessionMode sessionMode) : base(sessionMode == SessionMode.Campaign ? AchievementType.EliminationVeteran : AchievementType.MultiplayerEliminationVeteran, AchievementCategoryType.Elimination, DisplayResources.EliminationVeteranDescription, 10, sessionMode == SessionMode.Campaign ? AchievementType.EliminationType : AchievementType.MultiplayerEliminationType, 0, 10, sessionMode)
		{
		}

		public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
		{
			// Only a call for Elimination is evaluated. Matches of other modes in the history
			// never add to the count.
			if (gameMode == GameModeType.Elimination)
			{
				return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Elimination && p.Winner) >= 10;
			}

			return false;
		}

		public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
		{
			// The value is recomputed from the whole history on every call, so it replaces any
			// earlier value rather than adding to it.
			CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Elimination && p.Winner);
		}
	}
}
