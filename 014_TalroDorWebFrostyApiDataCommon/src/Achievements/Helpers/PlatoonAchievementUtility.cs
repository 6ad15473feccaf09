using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers
{
    /// <summary>
    /// Works out platoon rounds from head hits: a round ends when every player is captured, or 30
    /// seconds after two thirds of them are.
    /// </summary>
    public static class PlatoonAchievementUtility
    {
        #region Fields

        /// <summary>
        /// The wait after the goal capture before a round moves on; it is the time limit used in
        /// PlatoonRoundEventMap.
        /// </summary>
        public const int SecondsToAutoIncrementRound = 30;
        /// <summary>
        /// What share of a team's players is needed to make a round automatically move on, 30 seconds after that many captures (2/3 * # of players).
        /// </summary>
        public const decimal MinimalTeamFactorForAutoIncrementRound = 0.6666666666666666666666666667M;

        /// <summary>
        /// What score each round gives (5).
        /// </summary>
        public static readonly int BonusScore = 5;

        #endregion Fields

        #region Public Methods

        /// <summary>
        /// Defines how many captures are needed on a single round for a Platoon goal to be reached.
        /// (This is, of course, if all members capture all others).
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public static int PlatoonCapturesNeededPerRound(this MatchTeamTransportModel team)
            => (int)Math.Floor(team.MatchPlayers.Count * MinimalTeamFactorForAutoIncrementRound);

        /// <summary>
        /// Finds all events that are dated for the same second as the specified event.
        /// </summary>
        /// <param name="events"></param>
        /// <param name="hitEvent"></param>
        /// <returns></returns>
        public static IEnumerable<MatchEventHitTransportModel> SameSecondEvents(this IList<MatchEventHitTransportModel> events, MatchEventHitTransportModel hitEvent)
            => events.Where(otherHitEvent => hitEvent.SecondsFromStart == otherHitEvent.SecondsFromStart);

        /// <summary>
        /// Generates a map of events, split into different rounds.
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public static Dictionary<int, IList<MatchEventHitEquipmentTransportModel>> PlatoonRoundEventMap(this MatchTeamTransportModel team)
        {
            // Keys are 0-based round numbers, added in order with no gaps; the last round holds at
            // most the needed number of captures.
            var dictionary = new Dictionary<int, IList<MatchEventHitEquipmentTransportModel>>();
            int teamPlayerCount = team.MatchPlayers.Count;

            // Only head hits count, merged across all players and sorted by time so each round can
            // be cut from the front of the list.
            var orderedHits = team.MatchPlayers
                .SelectMany(x => x.MatchEventHitEquipments)
                .Where(x => x.HitLocation == DeviceHitLocation.Head)
                .OrderBy(x => x.SecondsFromStart)
                .ToList();

            int currentRoundStartSecs = 0;
            // The loop runs at most once per hit; it ends early when a round can no longer fill
            // up.
            for (int round = 0, i = 0; i < orderedHits.Count; i++)
            {
                // Each round takes up to one hit per player, starting from the first hit at or
                // after the round's start second.
                var attempt = orderedHits
                    .Where(x => x.SecondsFromStart >= currentRoundStartSecs)
                    .OrderBy(x => x.SecondsFromStart)
                    .Take(teamPlayerCount)
                    .ToList();

                // With 6 players, 4 captures are needed (floor of 6 * 2/3); 4 or fewer hits left
                // means this is the final round, so it is stored and the loop stops.
                bool roundNotFull = attempt.Count <= team.PlatoonCapturesNeededPerRound();
                if (roundNotFull)
                {
                    // this means this was the last round played!
                    dictionary[round] = attempt;
                    break;
                }
                else
                {
                    // The clock starts at the capture that met the goal: if the 4th hit is at
                    // second 100, the round moves on at second 130.
                    int autoIncrementSecondsFromStart = attempt[team.PlatoonCapturesNeededPerRound() - 1].SecondsFromStart + SecondsToAutoIncrementRound;
                    // this means that the requirements for an auto incrememnt round has occured
                    bool doAutoIncrement = autoIncrementSecondsFromStart < attempt.Last().SecondsFromStart;
                    if (doAutoIncrement)
                    {
                        // Only hits before the auto-increment second stay in this round; later
                        // hits are looked at again for the next round.
                        dictionary[round] = attempt.Where(x => x.SecondsFromStart < autoIncrementSecondsFromStart).ToList();
                        // The +1 moves the next round to start just after the cut-off second, so
                        // no hit is counted in two rounds.
                        currentRoundStartSecs = autoIncrementSecondsFromStart + 1;
                    }
                    else
                    {
                        dictionary[round] = attempt.ToList();
                        // Every player was captured before the clock ran out, so the next round
                        // starts the second after the last capture.
                        currentRoundStartSecs = attempt.Last().SecondsFromStart + 1;
                    }
                }

                round++;
            }

            return dictionary;
        }

        /// <summary>
        /// Returns a bool value of whether a set of events has auto incremented the round.
        /// </summary>
        /// <param name="roundEvents"></param>
        /// <param name="team"></param>
        /// <returns></returns>
        public static bool PlatoonDidAutoIncrementRound(this IEnumerable<MatchEventHitEquipmentTransportModel> roundEvents, MatchTeamTransportModel team)
            => roundEvents.Count() < team.MatchPlayers.Count() && roundEvents.Count() >= team.PlatoonCapturesNeededPerRound();

        /// <summary>
        /// Returns a bool value of whether a set of events has forcibly incremented the round.
        /// </summary>
        /// <param name="roundEvents"></param>
        /// <param name="team"></param>
        /// <returns></returns>
        public static bool PlatoonDidForceIncrementRound(this IEnumerable<MatchEventHitEquipmentTransportModel> roundEvents, MatchTeamTransportModel team)
            => roundEvents.Count() == team.MatchPlayers.Count();

        /// <summary>
        /// Returns the furthest round the team has reached.
        /// </summary>
        /// <param name="team"></param>
        /// <returns></returns>
        public static int PlatoonFurthestRound(this MatchTeamTransportModel team)
        {
            // Rounds with no hits are dropped, so an empty final round does not count as reached.
            var listRoundsWithEys = PlatoonRoundEventMap(team)
                .Where(x => x.Value.Any())
                .ToList();

            // If the highest round with hits is 2 (0-based), the team is on round 4: one is added
            // for the 1-based count and one for the round after it.
            return listRoundsWithEys.Any()
                // this means the player made it to count + 1 iterations, thus 1 for 0-based and 1 for extra count iteration, making this +2
                ? listRoundsWithEys.Max(x => x.Key) + 2
                : 1; // if no hits, this means the player is on the first round
        }

        /// <summary>
        /// Returns the 0-based position of the first item that matches, or -1 if none does; it
        /// stops at the first match.
        /// </summary>
        public static int FindIndex<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            if (items == null) throw new ArgumentNullException(nameof(items));
            if (predicate == null) throw new ArgumentNullException(nameof(predicate));

            int retVal = 0;
            foreach (var item in items)
            {
                if (predicate(item)) return retVal;
                retVal++;
            }
            return -1;
        }

        #endregion Public Methods
    }
}
