/*
 * Per-match Challenge achievement for elite players outside Training, TeamBattle and
 * ChallengerVsChallenger. It needs at least 10 kills and a kill-to-death ratio of at least 4.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
	using PelbeNo.Common.Enums;

	using Enums;

	using PelbeNo.Common.Extensions;
	using PelbeNo.Common.Languages;

	public class ChallengeOutOfBubblegum : MatchPlayerAchievementBase
	{
		#region Constructors and Destructors

		public ChallengeOutOfBubblegum(SessionMode sessionMode)
			: base(AchievementType.ChallengeOutOfBubblegum, AchievementCategoryType.Challenge, DisplayResources.ChallengeOutOfBubblegumDescription, 20, null, sessionMode)
		{
		}

		#endregion

		#region Public Methods and Operators

		public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
		{
			if (gameMode == GameModeType.Training || gameMode == GameModeType.TeamBattle || gameMode == GameModeType.ChallengerVsChallenger)
			{
				return false;
			}
			if (!matchPlayer.DifficultyFlag.IsElite())
			{
				return false;
			}

			if (matchPlayer.Kills < 10)
			{
				return false;
			}

			// Integer division truncates, so 15 kills over 4 deaths gives 3 and fails while 16
			// over 4 gives 4 and passes. With no deaths the kill count itself is compared, and it
			// is already at least 10 here.
			return (matchPlayer.Deaths == 0 ? matchPlayer.Kills : matchPlayer.Kills / matchPlayer.Deaths) >= 4;
		}

		#endregion
	}
	}
