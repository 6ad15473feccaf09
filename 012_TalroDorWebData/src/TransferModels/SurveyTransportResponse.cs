/*
 * Survey query result built around a set of player surveys. Summary players and session summaries
 * are projected from those surveys on each read. Dictionaries filled by callers hold each player's
 * delta, each player's equipment, and session names by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class SurveyTransportResponse
    {
        public SurveyTransportResponse()
        {
            PlayerDelta = new Dictionary<FacilitySessionSummaryPlayer, int>();
            SessionNames = new Dictionary<Guid, string>();
            PlayerSurveyEquipment = new Dictionary<FacilitySessionSummaryPlayer, SurveyEquipment>();
        }

        /// <summary>
        /// Projected on every read, and summaries repeat when several surveyed players share one
        /// session. It requires FacilitySessionSummaryPlayerSurveys to be set, or Select throws
        /// ArgumentNullException.
        /// </summary>
        public IEnumerable<FacilitySessionSummary> FacilitySessionSummaries => FacilitySessionSummaryPlayers.Select(x => x.FacilitySessionSummary);

        public IEnumerable<FacilitySessionSummaryPlayer> FacilitySessionSummaryPlayers => FacilitySessionSummaryPlayerSurveys.Select(x => x.FacilitySessionSummaryPlayer);

        public IEnumerable<FacilitySessionSummaryPlayerSurvey> FacilitySessionSummaryPlayerSurveys { get; set; }

        /// <summary>
        /// The dictionaries are created empty in the constructor and cannot be replaced, only
        /// filled.
        /// </summary>
        public IDictionary<FacilitySessionSummaryPlayer, int> PlayerDelta { get; }

        public IDictionary<FacilitySessionSummaryPlayer, SurveyEquipment> PlayerSurveyEquipment { get; }

        public IDictionary<Guid, string> SessionNames { get; }
    }
}
