/*
 * Grants an Espionage achievement for winning an Espionage match whose actual duration is 30
 * seconds or less.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class EspionageSwiftMomentum : MatchPlayerAchievementBase
	{
		public EspionageSwiftMomentum(SessionMode sessionMode) : base(sessionMode == SessionMode.Campaign ? AchievementType.EspionageSwiftMomentum : AchievementType.MultiplayerEspionageSwiftMomentum, AchievementCategoryType.Espionage, DisplayResources.EspionageSwiftMomentumDescription, 10, sessionMode == SessionMode.Campaign ? AchievementType.EspionageAchievements : AchievementType.MultiplayerEspionageAchievements, sessionMode)
		{
		}

		public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
		{
			// ActualDuration holds ticks, so 30 seconds is 300,000,000 ticks. A match of exactly
			// that length passes, a longer one fails, and a loss fails at any length.
			return gameMode == GameModeType.Espionage && matchPlayer.Winner && TimeSpan.FromTicks(matchPlayer.MatchTeam.Match.ActualDuration).TotalSeconds <= 30;
		}
	}
}
