/*
 * Tracks the date window and player set used when loading a player's wall content, and lets the
 * window move back into the past when more content is needed. The player id, home facility, time
 * zone and friend list are read straight from the wrapped response.
 */
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class PlayerWallContentContext
    {
        public static readonly DateTime BeginningOfBarracks = new DateTime(2013, 6, 12);

        private const int DateTimeWindow = 5;
        private readonly WallContentResponse _wallContentResponse;

        private int _factor;

        public PlayerWallContentContext(WallContentResponse wallContentResponse)
        {
            _wallContentResponse = wallContentResponse;

            // The window ends one millisecond before the last request time, or before now if there
            // was none. For a last request at time T, BeginDate is T minus 5 days minus 1 ms, and
            // EndDate is T minus 1 ms.
            BeginDate = (_wallContentResponse.LastRequestDateTime ?? DateTime.UtcNow).AddDays(-DateTimeWindow).AddMilliseconds(-1);
            EndDate = BeginDate.AddDays(DateTimeWindow);
        }

        public DateTime BeginDate { get; private set; }
        /// <summary>
        /// Stops widening once the window start is no longer after the fixed earliest content date.
        /// </summary>
        public bool CanExtendDateRangeOfContent => BeginDate > BeginningOfBarracks;

        public DateTime EndDate { get; private set; }
        public int PlayerId => _wallContentResponse.PlayerId;
        public Facility Facility => _wallContentResponse.HomeFacility;
        /// <summary>
        /// Yields the player first, then the other side of each friendship row. No duplicates are
        /// removed.
        /// </summary>
        public IEnumerable<int> PlayerIds
        {
            get
            {
                yield return PlayerId;

                foreach (var friend in _wallContentResponse.PlayerFriends)
                {
                    yield return friend.PlayerId == PlayerId ? friend.FriendId : friend.PlayerId;
                }
            }
        }
        public TimeZoneInfo TimeZone => _wallContentResponse.TimeZone;
        public Guid HomeFacilityId => _wallContentResponse.HomeFacilityId;

        /// <summary>
        /// Each call moves the window back and lengthens it: 5, then 10, then 15 days.
        /// </summary>
        public void ExtendDateRangeOfContent()
        {
            EndDate = BeginDate;

            BeginDate = BeginDate.AddDays(-DateTimeWindow * ++_factor);
        }
    }
}
