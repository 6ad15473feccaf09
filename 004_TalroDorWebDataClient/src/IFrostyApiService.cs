/*
 * Declares asynchronous leaderboard queries, each yielding one LeaderboardGetResponse page: by a
 * stored id as of a given time, over all time, over a date range, or for the last session.
 */
namespace TalroDor.Web.Data.Client
{
    using System;
    using System.Threading.Tasks;
    using TalroDor.Web.Common.Enums;

    public interface IFrostyApiService
    {
        /// <summary>
        /// Takes neither a sort key nor a page size, and its page number has no default.
        /// </summary>
        Task<LeaderboardGetResponse>    GetLeaderboardCustom(Guid id, DateTime asOfDateTime, int pageNumber);
        /// <summary>
        /// Defaults are score sort, page 1 and 15 rows, with no facility, friend or target-user
        /// filter.
        /// </summary>
        Task<LeaderboardGetResponse>    GetLeaderboardAllTime(LeaderboardType sortBy = LeaderboardType.Score, int pageSize = 15, int pageNumber = 1,
                                                              Guid? facilityId = null, LeaderboardFriendType friendType = LeaderboardFriendType.None, int? targetUserId = null);
        Task<LeaderboardGetResponse>    GetLeaderboardTimed(DateTime startDate, DateTime endDate, LeaderboardType sortBy = LeaderboardType.Score, int pageSize = 15,
                                                            int pageNumber = 1, Guid? facilityId = null, LeaderboardFriendType friendType = LeaderboardFriendType.None,
                                                            int? targetUserId = null);
        /// <summary>
        /// Unlike the all-time and timed queries, this one adds a field id and drops the friend and
        /// target-user filters.
        /// </summary>
        Task<LeaderboardGetResponse>    GetLeaderboardLastSession(LeaderboardType sortBy = LeaderboardType.Score, int pageSize = 15, int pageNumber = 1,
                                                                  Guid? facilityId = null, Guid? facilityFieldId = null);

    }
}
