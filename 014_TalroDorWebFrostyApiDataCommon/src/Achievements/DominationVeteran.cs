/*
 * Counts a player's won Domination matches across their match history. ApplyProgress writes that
 * count to CurrentValue, and CheckComplete reports completion at 10 or more, the same 10 that is
 * passed to the base after the 0.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class DominationVeteran : MatchPlayerCollectionProgressAchievement
	{
		public DominationVeteran(SessionMode sessionMode) : base(sessionMode == SessionMode.Campaign ? AchievementType.DominationVeteran : AchievementType.MultiplayerDominationVeteran, AchievementCategoryType.Domination, DisplayResources.DominationVeteranDescription, 10, sessionMode == SessionMode.Campaign ? AchievementType.DominationType : AchievementType.MultiplayerDominationType, 0, 10, sessionMode)
		{
		}

		public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
		{
			// The gameMode argument only gates the check, while the count reads each match's own
			// mode. A call for another mode returns false even when the history holds 10 wins.
			if (gameMode == GameModeType.Domination)
			{
				return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Domination && p.Winner) >= 10;
			}

			return false;
		}

		public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
		{
			// Each call recounts the full history rather than adding to the previous value, so 12
			// wins stores 12.
			CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Domination && p.Winner);
		}
	}
}
