/*
 * Holds one player search: the text to match, the searching user, session mode and date,
 * membership discount and a result limit. CalculateSearchRank scores how well a ranked player
 * matches by summing fixed weights for exact and partial matches on user name, email and last
 * name. Matching is case-insensitive. SearchResponse uses that score to decide which results to
 * keep.
 */
using TalroDor.Web.Common;
using System;
using TalroDor.Web.Common.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class SearchRequest
    {
        private const int DefaultQueryLimit = 50;

        /// <summary>
        /// This form leaves SessionDate at default(DateTime) and MembershipDiscountAmount at zero.
        /// The other form always uses the default limit of 50.
        /// </summary>
        public SearchRequest(PelbeNo.Common.Enums.SessionMode sessionMode, string searchCriteria, int userId, bool isPlayer, int queryLimit = DefaultQueryLimit)
        {
            SessionMode = sessionMode;
            SearchCriteria = searchCriteria;
            UserId = userId;
            IsPlayer = isPlayer;
            QueryLimit = queryLimit;
        }

        public SearchRequest(PelbeNo.Common.Enums.SessionMode sessionMode, string searchCriteria, int userId, bool isPlayer, DateTime sessionDate, decimal membershipDiscountAmount)
        {
            SessionMode = sessionMode;
            SearchCriteria = searchCriteria;
            UserId = userId;
            IsPlayer = isPlayer;
            SessionDate = sessionDate;
            MembershipDiscountAmount = membershipDiscountAmount;
            QueryLimit = DefaultQueryLimit;
        }

        public int QueryLimit
        {
            get;
            private set;
        }

        public bool IsPlayer
        {
            get;
            private set;
        }

        /// <summary>
        /// Criteria that are null, empty or shorter than three characters are invalid, so "ab"
        /// fails and "abc" passes.
        /// </summary>
        public bool IsValid => !string.IsNullOrEmpty(SearchCriteria) && (SearchCriteria.Length > 2);

        public string SearchCriteria
        {
            get;
        }

        public PelbeNo.Common.Enums.SessionMode SessionMode
        {
            get;
            private set;
        }

        public int UserId
        {
            get;
            private set;
        }

        public DateTime SessionDate
        {
            get;
            private set;
        }

        public decimal MembershipDiscountAmount
        {
            get;
            private set;
        }

        /// <summary>
        /// An exact match also counts as a containment, so a user name equal to the criteria scores
        /// 6 + 3 = 9. A player matching all three fields exactly scores 6+5+4+3+2+1 = 21. A missing
        /// email is compared as an empty string.
        /// </summary>
        public int CalculateSearchRank(GlobalPlayerRanking globalPlayerRanking)
        {
            return (EqualsSearchCriteria(globalPlayerRanking.Player.User.UserName, 6) +
                    EqualsSearchCriteria(globalPlayerRanking.Player.User?.Email ?? string.Empty, 5) +
                    EqualsSearchCriteria(globalPlayerRanking.Player.LastName, 4) +
                    ContainsSearchCriteria(globalPlayerRanking.Player.User.UserName, 3) +
                    ContainsSearchCriteria(globalPlayerRanking.Player.User?.Email ?? string.Empty, 2) +
                    ContainsSearchCriteria(globalPlayerRanking.Player.LastName, 1));
        }

        private int ContainsSearchCriteria(string value, int worth)
        {
            // Only the field is trimmed, not the criteria. Any occurrence anywhere in it gives the
            // full worth.
            return value.Trim().IndexOf(SearchCriteria, StringComparison.InvariantCultureIgnoreCase) < 0 ? 0 : worth;
        }

        private int EqualsSearchCriteria(string value, int worth)
        {
            return value.Trim().Equals(SearchCriteria, StringComparison.InvariantCultureIgnoreCase) ? worth : 0;
        }
    }
}
