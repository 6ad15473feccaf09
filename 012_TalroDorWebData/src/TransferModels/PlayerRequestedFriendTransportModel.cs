/*
 * Describes a friend entry together with that player's friends, achievement count and ranking
 * score.
 */
using TalroDor.Web.Data.Models;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Data.TransferModels
{
    public class PlayerRequestedFriendTransportModel
    {
        private readonly GlobalPlayerRanking _globalPlayerRanking;

        public PlayerRequestedFriendTransportModel(PlayerFriend playerFriend, IEnumerable<Player> friends, GlobalPlayerRanking globalPlayerRanking, int achievementCount)
        {
            PlayerFriend = playerFriend;
            Friends = friends;
            _globalPlayerRanking = globalPlayerRanking;
            AchievementCount = achievementCount;
        }

        /// <summary>
        /// Read from the stored ranking on each access, so a null ranking throws here rather than
        /// in the constructor.
        /// </summary>
        public int FriendScore => _globalPlayerRanking.Score;

        /// <summary>
        /// Count() enumerates Friends again on every read.
        /// </summary>
        public int NumberOfFriends => Friends.Count();

        public PlayerFriend PlayerFriend { get; private set; }

        public IEnumerable<Player> Friends { get; private set; }

        public int AchievementCount { get; private set; }
    }
}
