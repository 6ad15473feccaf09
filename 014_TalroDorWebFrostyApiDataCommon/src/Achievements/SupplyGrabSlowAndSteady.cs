/*
 * Decides the slow-and-steady achievement from one match result: a SupplyGrab win that is not a
 * tie, with 30 seconds or less left on the clock. CheckComplete runs its cheap rejections in order
 * and calls MatchEndedInATie before it reads the remaining time.
 */
using System.Linq;

using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class SupplyGrabSlowAndSteady : MatchPlayerAchievementBase
    {
        public SupplyGrabSlowAndSteady (SessionMode sessionMode)
            : base   (
                        sessionMode == SessionMode.Live ? AchievementType.SupplyGrabSlowAndSteady : AchievementType.HungerGamesSlowAndSteady,
                        sessionMode == SessionMode.Live ? AchievementCategoryType.SupplyGrab : AchievementCategoryType.HungerGames,
                        sessionMode == SessionMode.Live ? DisplayResources.SupplyGrabSlowAndSteadyDescription : DisplayResources.HungerGamesSlowAndSteadyDescription,
                        10,
                        sessionMode == SessionMode.Live ? AchievementType.SupplyGrabMatchPlayed : AchievementType.HungerGamesMatchPlayed,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // Each guard returns false early. The null check on matchPlayer comes after the mode
            // test, so a null player in another mode also gives false.
            if (gameMode != GameModeType.SupplyGrab)
                return false;

            if (matchPlayer == null)
                return false;

            if (matchPlayer.Winner == false)
                return false;

            if (MatchEndedInATie(matchPlayer))
                return false;

            // For example, 25 remaining seconds qualifies and 31 does not.
            return matchPlayer.MatchTeam.Match.TotalRemainingSeconds <= 30;
        }

        private static bool MatchEndedInATie (MatchPlayerTransportModel matchPlayer)
        {
            var match = matchPlayer.MatchTeam?.Match;
            // A tie is when every team is flagged as winner, or every player of every team is. A
            // match with no teams also counts as a tie, because All is true on an empty sequence.
            // A missing team or match counts as no tie.
            return match != null
                && (match.MatchTeams.All(x => x.Winner) || match.MatchTeams.SelectMany(x => x.MatchPlayers).All(x => x.Winner));
        }
    }
}
