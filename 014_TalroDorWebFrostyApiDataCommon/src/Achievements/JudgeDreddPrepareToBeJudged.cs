/*
 * Awards a JudgeDredd achievement to a player who was killed by an Arbitrator in a JudgeDredd
 * match. Arbitrator ids are gathered from every team of the match. The player's own hit events are
 * then searched for a kill whose shooter is one of those ids.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using System.Linq;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JudgeDreddPrepareToBeJudged : MatchPlayerAchievementBase
    {
        public JudgeDreddPrepareToBeJudged(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Simple
                    ? AchievementType.JudgeDreddPrepareToBeJudgedSimple
                    : AchievementType.JudgeDreddPrepareToBeJudgedAdvanced,
                AchievementCategoryType.JudgeDredd,
                DisplayResources.JudgeDreddPrepareToBeJudgedDescription,
                10,
                sessionMode == SessionMode.Simple
                    ? AchievementType.JudgeDreddPlayedSimple
                    : AchievementType.JudgeDreddPlayedAdvanced,
                sessionMode)
        {
        }
        
        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.JudgeDredd)
            {
                return false;
            }

            // ToArray materialises the ids once, so the SelectMany is not rerun for every hit
            // tested below.
            var judgeDredds = matchPlayer.MatchTeam.Match.MatchTeams.SelectMany(
                    x => x.MatchPlayers.Where(n => n.RoleType == RoleType.Arbitrator)).Select(x => x.PlayerId)
                .ToArray();

            // With no Arbitrator in the match the answer is false; for example, a match made up
            // only of other roles never qualifies.
            if (!judgeDredds.Any())
            {
                return false;
            }

            return (matchPlayer.MatchEventHits.Any(x => x.WasKilled && (judgeDredds.Any(
                n => n == x.ShooterMatchPlayerId))));
        }
    }
}
