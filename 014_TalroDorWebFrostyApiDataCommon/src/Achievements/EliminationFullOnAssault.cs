/*
 * Grants an Elimination achievement for winning an Elimination match that lasted no more than two
 * minutes.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class EliminationFullOnAssault : MatchPlayerAchievementBase
	{
		public EliminationFullOnAssault(SessionMode sessionMode) : base(sessionMode == SessionMode.Campaign ? AchievementType.EliminationFullOnAssault : AchievementType.MultiplayerEliminationFullOnAssault, AchievementCategoryType.Elimination, DisplayResources.EliminationFullOnAssaultDescription, 10, sessionMode == SessionMode.Campaign ? AchievementType.EliminationType : AchievementType.MultiplayerEliminationType, sessionMode)
		{
		}

		public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
		{
			if (gameMode != GameModeType.Elimination || !matchPlayer.Winner) return false;
			// ActualDuration is read as ticks of 100 nanoseconds, so 120 seconds is 1,200,000,000
			// ticks. A match of exactly that length passes, and one tick longer fails.
			return matchPlayer.Winner && new TimeSpan(matchPlayer.MatchTeam.Match.ActualDuration).TotalSeconds <= 120;
		}
	}
}
