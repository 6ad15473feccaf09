/*
 * Timeline result combining a player's ranking, friends and upcoming reservations. The player id
 * is read from the originating request, and the home facility is read from the ranking's player.
 */
using System;
using System.Collections.Generic;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class TimelineResponse
    {
        private readonly TimelineRequest _timelineRequest;

        public TimelineResponse(TimelineRequest timelineRequest, PlayerRanking playerRanking, IEnumerable<PlayerFriend> friends, IEnumerable<ReservationAndCodeTransport> upcomingReservations)
        {
            PlayerRanking = playerRanking;
            Friends = friends;
            UpcomingReservations = upcomingReservations;

            _timelineRequest = timelineRequest;
        }

        public IEnumerable<PlayerFriend> Friends { get; private set; }

        /// <summary>
        /// Requires PlayerRanking and its Player to be non-null when read.
        /// </summary>
        public Guid HomeFacilityId => PlayerRanking.Player.HomeFacilityId;

        /// <summary>
        /// Taken from the request's UserId, so it is a user id rather than a value read from the
        /// ranking.
        /// </summary>
        public int PlayerId => _timelineRequest.UserId;

        public PlayerRanking PlayerRanking { get; }

        public IEnumerable<ReservationAndCodeTransport> UpcomingReservations { get; private set; }
    }
}
