/*
 * Scores a ranked winner by adding a 75-point bonus to the completed total and multiplying by 1.5.
 * A CurrentTotalScore of 170 gives 245 × 1.5 = 367.5, which Math.Round's default half-to-even rule
 * makes 368.
 */
using TalroDor.Web.Common;
using System;

namespace TalroDor.Web.Data.Models
{
    public class RankedWinnerFinalPlayerScore : FinalPlayerScore
    {
        public const double Multiplier = 1.5;

        public RankedWinnerFinalPlayerScore(PlayerScoreModel playerScoreModel) : base(playerScoreModel)
        {
        }

        public override int TotalScore => (int)Math.Round((CurrentTotalScore + 75) * Multiplier, 0);
    }
}
