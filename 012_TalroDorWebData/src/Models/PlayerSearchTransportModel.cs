/*
 * Wraps a ranked player as one search result. It carries the match score computed by
 * SearchRequest, a membership label and discount, and a friend-icon state. Player and Rank are
 * read from the wrapped ranking on each access. The icon starts as None until
 * UpdatePlayerFriendIconDisplay sets it from the searcher's friend record.
 */
using TalroDor.Web.Common;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class PlayerSearchTransportModel
    {
        private readonly GlobalPlayerRanking _globalPlayerRanking;

        public PlayerSearchTransportModel(GlobalPlayerRanking globalPlayerRanking, int searchRank, string membershipStatus, decimal discountAmount)
        {
            _globalPlayerRanking = globalPlayerRanking;
            SearchRank = searchRank;
            PlayerFriendIconDisplay = PlayerFriendIconDisplay.None;
            MembershipStatus = membershipStatus;
            DiscountAmount = discountAmount;
        }

        public Player Player => _globalPlayerRanking.Player;

        public PlayerFriendIconDisplay PlayerFriendIconDisplay
        {
            get;
            set;
        }

        public Rank Rank => TalroDor.Web.Common.PlayerScore.GetPlayerRank(_globalPlayerRanking.Score);

        public int SearchRank
        {
            get;
        }

        public string MembershipStatus
        {
            get;
        }

        public decimal DiscountAmount
        {
            get;
        }

        /// <summary>
        /// With no friend record, the icon is AddFriend when the player allows requests or has left
        /// the setting unconfigured, and CannotRequest otherwise. A record with no AcceptedDate
        /// also gives CannotRequest. Only an accepted record shows ExistingFriend.
        /// </summary>
        public void UpdatePlayerFriendIconDisplay(PlayerFriend playerFriend)
        {
            if (playerFriend == null)
            {
                PlayerFriendIconDisplay = (Player.FriendRequestConfiguration.HasFlag(FriendRequestConfiguration.AllowRequests) || Player.FriendRequestConfiguration.HasFlag(FriendRequestConfiguration.Unconfigured)) ? PlayerFriendIconDisplay.AddFriend : PlayerFriendIconDisplay.CannotRequest;
                return;
            }

            if (playerFriend.AcceptedDate.HasValue == false)
            {
                PlayerFriendIconDisplay = PlayerFriendIconDisplay.CannotRequest;
                return;
            }

            PlayerFriendIconDisplay = PlayerFriendIconDisplay.ExistingFriend;
        }
    }
}
