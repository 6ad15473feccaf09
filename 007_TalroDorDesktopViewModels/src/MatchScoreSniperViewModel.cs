/*
 * Scores a sniper match by team sniper rating. The winners are every team that shares the highest
 * rating, and each side's score is the average rating of its teams, or 0 when the side has no
 * teams.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Mobile.Common.Data;
using TalroDor.Mobile.Common.Extensions;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels;

public class MatchScoreSniperViewModel : MatchScoreViewModel
{
    public MatchScoreSniperViewModel(MatchType matchType, MatchTeamGroupViewModel leftSideTeamGroup, MatchTeamGroupViewModel rightSideTeamGroup) : base(GameModeType.Sniper, matchType, leftSideTeamGroup, rightSideTeamGroup)
    {
    }

    public override IEnumerable<MatchTeamViewModel> GetMatchWinners()
    {
        // Grouping by rating keeps ties together, so two teams rated 5 beat one rated 3 and are
        // both returned; with no teams FirstOrDefault yields null and an empty list is returned.
        var teamSniperRatingGroup = Teams
            .GroupBy(x => x.TeamSniperRating).OrderByDescending(x => x.Key)
            .FirstOrDefault();

        return teamSniperRatingGroup == null ?
            [] :
            [.. teamSniperRatingGroup];
    }

    public override MatchTeamScores MatchTeamScores()
    {
        return new MatchTeamScores
        {
            LeftScore = LeftSideTeamGroup.Teams.Count > 0 ? LeftSideTeamGroup.Teams.Average(x => x.TeamSniperRating) : 0,
            RightScore = RightSideTeamGroup.Teams.Count > 0 ? RightSideTeamGroup.Teams.Average(x => x.TeamSniperRating) : 0
        };
    }
}
