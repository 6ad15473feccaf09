/*
 * The left and right team scores as doubles.
 */
namespace TalroDor.Mobile.Common.Data
{
    public class MatchTeamScores
    {
        public double LeftScore { get; set; }
        public double RightScore { get; set; }
    }
}
