/*
 * Collects the results of one SearchRequest in a bounded list that keeps at most the limit (100 by
 * default) of the highest-scoring players. Add scores each ranking through the request, evicts the
 * lowest-scored entry when the list is full, and gives members the Elite label and the request's
 * discount. UpdatePlayerFriendIconDisplays then takes the searcher's friend records and sets each
 * result's icon. Add needs the constructor that takes a request.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class SearchResponse : DatabaseOperationResult
    {
        private readonly int _limit;
        private readonly SearchRequest _searchRequest;
        private readonly List<PlayerSearchTransportModel> _playerSearchTransportModels = new List<PlayerSearchTransportModel>();

        public SearchResponse(bool success, string message) : base(success, message)
        {
        }

        public SearchResponse(SearchRequest searchRequest, int limit = 100) : base(true)
        {
            _searchRequest = searchRequest;
            _limit = limit;
        }

        public bool HasPlayerSearchTransportModels => _playerSearchTransportModels.Any();

        /// <summary>
        /// Max and Min throw InvalidOperationException on an empty list, so read them only when
        /// HasPlayerSearchTransportModels is true.
        /// </summary>
        public int MaxSearchRank => _playerSearchTransportModels.Max(x => x.SearchRank);
        public int MinSearchRank => _playerSearchTransportModels.Min(x => x.SearchRank);

        public IEnumerable<PlayerSearchTransportModel> PlayerSearchTransportModels => _playerSearchTransportModels;

        private PlayerSearchTransportModel FirstPlayerSearchTransportModelWithMinSearchRank => _playerSearchTransportModels.FirstOrDefault(x => x.SearchRank == MinSearchRank);

        public void Add(GlobalPlayerRanking globalPlayerRanking)
        {
            var searchRank = _searchRequest.CalculateSearchRank(globalPlayerRanking);

            // When the list is full, a new score must beat the current minimum. With limit 2 and
            // scores 5 and 3, a new 3 is dropped, while a 4 replaces the first entry scored 3.
            if (_playerSearchTransportModels.Count >= _limit)
            {
                if (searchRank <= MinSearchRank)
                    return;

                _playerSearchTransportModels.Remove(FirstPlayerSearchTransportModelWithMinSearchRank);
            }

            var membershipStatus = DisplayResources.Standard;
            var discountAmount = 0m;

            // Membership is checked at the request's SessionDate. Non-members stay Standard with a
            // discount of 0.
            if (globalPlayerRanking.Player.IsCurrentMember(_searchRequest.SessionDate, false))
            {
                membershipStatus = DisplayResources.Elite;
                discountAmount = _searchRequest.MembershipDiscountAmount;
            }

            var playerSearchTransportModel = new PlayerSearchTransportModel(globalPlayerRanking, searchRank, membershipStatus, discountAmount);

            _playerSearchTransportModels.Add(playerSearchTransportModel);
        }

        public void UpdatePlayerFriendIconDisplays(PlayerFriend[] playerFriends)
        {
            // Skips the searcher's own result. A friend record matches in either direction, by
            // FriendId or by PlayerId, and with no match the model receives null.
            foreach (var playerSearchTransportModel in PlayerSearchTransportModels.Where(x => x.Player.UserId != _searchRequest.UserId))
            {
                var playerFriend = playerFriends.FirstOrDefault(x => x.FriendId == playerSearchTransportModel.Player.UserId || x.PlayerId == playerSearchTransportModel.Player.UserId);
                playerSearchTransportModel.UpdatePlayerFriendIconDisplay(playerFriend);
            }
        }
    }
}
