/*
 * Per-match Challenge achievement for veteran players. It needs accuracy of at least 100 and at
 * least 10 kills in any mode except Practice.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
	using PelbeNo.Common.Enums;
	using PelbeNo.Common.Extensions;

	using PelbeNo.Common.Languages;

	using Enums;

	public class ChallengeINeverMiss : MatchPlayerAchievementBase
	{
		#region Constructors and Destructors

		public ChallengeINeverMiss(SessionMode sessionMode)
			: base(AchievementType.ChallengeINeverMiss, AchievementCategoryType.Challenge, DisplayResources.ChallengeINeverMissDescription, 20, null, sessionMode)
		{
		}

		#endregion

		#region Public Methods and Operators

		public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
		{
			// All four conditions must hold; for example, accuracy of 100 with 9 kills fails.
			return matchPlayer.Accuracy >= 100 && matchPlayer.DifficultyFlag.IsVeteran() && matchPlayer.Kills >= 10 && gameMode != GameModeType.Practice;
		}
		#endregion
	}
}
