using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
namespace TalroDor.Windows.ViewModels
{
    /// <summary>Displays match information for a Sniper based match.</summary>
    public class MatchScoreSniperViewModel : MatchScoreViewModel
    {
        /// <summary>Initializes a new instance of the <see cref="MatchScoreSniperViewModel" /> class.</summary>
        /// <param name="matchType">The type of match being played.</param>
        /// <param name="leftSideTeamGroup">The left side team group.</param>
        /// <param name="rightSideTeamGroup">The right side team group.</param>
        public MatchScoreSniperViewModel(MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup)
            : base(GameModeType.Sniper, matchType, leftSideTeamGroup, rightSideTeamGroup)
        {
        }

        /// <summary>Gets the match winners.</summary>
        public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
        {
            // Teams are grouped by sniper rating and only the highest-rated group is kept, so ties
            // all win: ratings 5, 5 and 3 give two winners.
            var teams = (from x in Teams
                         group x by x.TeamSniperRating
                         into gruoping
                         orderby gruoping.Key descending
                         select gruoping).FirstOrDefault();
            // No teams means no group; return an empty array rather than null.
            if (teams == null)
                return new MatchTeamViewModel[0];

            return teams.ToArray();
        }

        /// <summary>Determines if the game is complete.</summary>
        public override bool IsGameComplete()
        {
            // A sniper match never completes on its own score.
            return false;
        }
    }
}
