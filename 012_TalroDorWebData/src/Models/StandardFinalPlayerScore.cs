/*
 * A final score that reports the base class's CurrentTotalScore unchanged, with no bonus or
 * multiplier.
 */
namespace TalroDor.Web.Data.Models
{
    public class StandardFinalPlayerScore : FinalPlayerScore
    {
        public StandardFinalPlayerScore(PlayerScoreModel playerScoreModel) : base(playerScoreModel)
        {
        }

        public override int TotalScore => CurrentTotalScore;
    }
}
