/*
 * Counts kills per player in a dictionary keyed by Player and picks the leaders. GetTopPlayers
 * keeps players at or above the kill threshold, sorts them by count in descending order and
 * returns at most MaximumNumberOfPlayers. With the defaults, a player needs 10 kills, and at most
 * 3 players are returned.
 */
using TalroDor.Web.Data.Models;
using System.Collections.Generic;
using System.Linq;


namespace TalroDor.Web.Data
{
    public class PlayerKillCollection
    {
        private readonly Dictionary<Player, int> _playerDictionary;

        private const int DefaultKillThreshold = 10;
        private const int DefaultMaximumNumberOfPlayers = 3;

        public PlayerKillCollection()
            : this(DefaultKillThreshold, DefaultMaximumNumberOfPlayers)
        {

        }

        public PlayerKillCollection(int killThreshold, int maximumNumberOfPlayers)
        {
            MaximumNumberOfPlayers = maximumNumberOfPlayers;
            KillThreshold = killThreshold;

            _playerDictionary = new Dictionary<Player, int>();
        }

        public void Add(Player player)
        {
            if (player == null)
            {
                throw new System.NullReferenceException("player");
            }

            // The first sighting of a player seeds the count at 0, so the increment below yields
            // 1.
            if (!_playerDictionary.ContainsKey(player))
            {
                _playerDictionary.Add(player, 0);
            }

            _playerDictionary[player]++;
        }

        public IEnumerable<Player> GetTopPlayers()
        {
            return _playerDictionary.Where(x => x.Value >= KillThreshold).OrderByDescending(x => x.Value).Select(x => x.Key).Take(MaximumNumberOfPlayers);
        }

        public int KillThreshold { get; private set; }

        public int GetKills(Player player)
        {
            // Indexing throws KeyNotFoundException for a player who was never added.
            return _playerDictionary[player];
        }

        public int MaximumNumberOfPlayers { get; private set; }
    }
}
