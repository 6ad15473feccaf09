/*
 * Answers a wall request by keeping the request, the player's global ranking and the friend list.
 * Player id and last request time are read back from the request, while the time zone and home
 * facility come from the ranking's player. Each getter walks these objects on every call, so the
 * ranking's player and home facility must be loaded or the getter throws NullReferenceException.
 */
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class WallContentResponse
    {
        private readonly GlobalPlayerRanking _globalPlayerRanking;
        private readonly WallContentRequest _wallContentRequest;

        public WallContentResponse(WallContentRequest wallContentRequest, GlobalPlayerRanking globalPlayerRanking, IEnumerable<PlayerFriend> playerFriends)
        {
            _wallContentRequest = wallContentRequest;
            _globalPlayerRanking = globalPlayerRanking;
            PlayerFriends = playerFriends;
        }

        public DateTime? LastRequestDateTime { get { return _wallContentRequest.LastRequestDateTime; } }

        public IEnumerable<PlayerFriend> PlayerFriends { get; }

        public int PlayerId { get { return _wallContentRequest.PlayerId; } }

        public TimeZoneInfo TimeZone { get { return _globalPlayerRanking.Player.HomeFacility.TimeZoneInfo; } }

        public Guid HomeFacilityId { get { return _globalPlayerRanking.Player.HomeFacilityId; } }

        public Facility HomeFacility { get { return _globalPlayerRanking.Player.HomeFacility; } }
    }
}
