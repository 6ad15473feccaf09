/*
 * Checks one match record for a win, evaluated in Infected mode, that was not a tie and ended with
 * at most 15 seconds left; the guards run in order, and any failing guard returns false.
 */
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class SafeCrackerFinalCountdown : MatchPlayerAchievementBase
        {
        #region Constructors ...

        public SafeCrackerFinalCountdown(SessionMode sessionMode) : base(AchievementType.SafeCrackerFinalCountdown, AchievementCategoryType.SafeCracker, DisplayResources.SafeCrackerFinalCountdownDescription, 10, AchievementType.SafeCrackerActivated, sessionMode)
            {
            }
        #endregion

        /// <summary>
        /// Inclusive upper bound on TotalRemainingSeconds.
        /// </summary>
        private const int RemainingSecondsLimit = 15;

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
            {
            if (matchPlayer == null)
                {
                return false;
                }

            if (gameMode != GameModeType.Infected)
                    {
                    return false;
                    }

            if (!matchPlayer.Winner)
                {
                return false;
                }

            // Winning alone is not enough: a match where every team or every player is marked as a
            // winner counts as a tie and is rejected.
            if (MatchEndedInATie(matchPlayer))
                {
                return false;
                }

            // Example: 15 remaining seconds passes, 16 fails.
            return matchPlayer.MatchTeam.Match.TotalRemainingSeconds <= RemainingSecondsLimit;
            }

        private bool MatchEndedInATie(MatchPlayerTransportModel matchPlayer)
            {
            // A missing team or match gives null here and is treated as not a tie; an empty
            // MatchTeams list makes All true, so it counts as a tie.
            var match = matchPlayer.MatchTeam?.Match;
            return match != null && (match.MatchTeams.All(x => x.Winner) || match.MatchTeams.SelectMany(x => x.MatchPlayers).All(x => x.Winner));
            }
        }
    }
