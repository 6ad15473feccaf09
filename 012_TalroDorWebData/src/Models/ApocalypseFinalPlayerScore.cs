/*
 * Scales the inherited CurrentTotalScore by 1.5 and rounds to the nearest integer; 7 gives 10.5,
 * which Math.Round's default to-even rule makes 10.
 */
using System;

namespace TalroDor.Web.Data.Models;

public class ApocalypseFinalPlayerScore : FinalPlayerScore
{
    public const double Multiplier = 1.5;

    public ApocalypseFinalPlayerScore(PlayerScoreModel playerScoreModel) : base(playerScoreModel)
    {
    }

    public override int TotalScore => (int)Math.Round(CurrentTotalScore * Multiplier, 0);
}
