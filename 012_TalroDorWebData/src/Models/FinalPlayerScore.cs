/*
 * Base for a player's end-of-match score. Subclasses supply TotalScore, and the base class scales
 * it by the model's experience multiplier to get the experience score and the bonus. Factory picks
 * the subclass from the match type and whether the player won.
 */
using System;

namespace TalroDor.Web.Data.Models
{
	public abstract class FinalPlayerScore
	{
		private readonly PlayerScoreModel _playerScoreModel;

		protected FinalPlayerScore(PlayerScoreModel playerScoreModel)
		{
			_playerScoreModel = playerScoreModel;
		}

		public abstract int TotalScore { get; }
		public int BonusScoreFromExperience { get { return TotalExperienceScore - TotalScore; } }
		/// <summary>
		/// Math.Round uses its default midpoint rule here. For example, a TotalScore of 100 with a
		/// multiplier of 1.25 gives 125, which makes BonusScoreFromExperience 25.
		/// </summary>
		public int TotalExperienceScore { get { return (int)Math.Round(TotalScore * _playerScoreModel.ExperienceMultiplier); } }
		protected int CurrentTotalScore { get { return _playerScoreModel.CurrentTotalScore; } }

		/// <summary>
		/// The order of the checks matters: a winner in a Ranked or Pro match gets the
		/// ranked-winner score before the Custom check is reached. A ranked loser is not Custom, so
		/// it falls through to the standard score.
		/// </summary>
		public static FinalPlayerScore Factory(PlayerScoreModel playerScoreModel, bool isWinner)
		{
			if(isWinner && IsRankedMatchType(playerScoreModel))
			{
				return new RankedWinnerFinalPlayerScore(playerScoreModel);
			}

			if(PelbeNo.Common.Enums.MatchType.Custom.Equals(playerScoreModel.MatchType))
			{
				return new ApocalypseFinalPlayerScore(playerScoreModel);
			}

			return new StandardFinalPlayerScore(playerScoreModel);
		}

		private static bool IsRankedMatchType(PlayerScoreModel playerScoreModel)
		{
			return PelbeNo.Common.Enums.MatchType.Ranked.Equals(playerScoreModel.MatchType) || PelbeNo.Common.Enums.MatchType.Pro.Equals(playerScoreModel.MatchType);
		}
	}
}
