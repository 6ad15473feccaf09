/*
 * Bundles a session reservation with its match players, hit events and achievements, and adds the
 * session name and a local session time.
 */
using TalroDor.Web.Data.Models;
using System;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.Data.TransferModels
{
    public class MatchDataTransportModel
    {
        public MatchDataTransportModel(MatchPlayer[] matchPlayers, MatchEventHit[] matchEventHits,
            FacilitySessionReservation facilitySessionReservation,
            MatchPlayerAchievement[] playerAchievements, TimeZoneInfo timeZoneInfo)
        {
            PlayerAchievements = playerAchievements;
            MatchPlayers = matchPlayers;
            MatchEventHits = matchEventHits;
            FacilitySessionReservation = facilitySessionReservation;
            // Converts the reservation's SessionDate from UTC to timeZoneInfo once, at
            // construction, with ConvertTimeFromUtcIgnoreDst; a null reservation throws here.
            LocalSessionDateTime = FacilitySessionReservation.SessionDate.ConvertTimeFromUtcIgnoreDst(timeZoneInfo);
        }

        public MatchPlayer[] MatchPlayers { get; private set; }

        public MatchEventHit[] MatchEventHits { get; private set; }

        public FacilitySessionReservation FacilitySessionReservation { get; private set; }

        public MatchPlayerAchievement[] PlayerAchievements { get; private set; }

        /// <summary>
        /// Read through FacilitySessionReservation.FacilitySession on each access, so that
        /// navigation must be loaded.
        /// </summary>
        public string SessionName => FacilitySessionReservation.FacilitySession.Name;

        public DateTime LocalSessionDateTime { get; private set; }
    }
}
