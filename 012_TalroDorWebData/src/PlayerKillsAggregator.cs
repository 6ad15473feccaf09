/*
 * Splits kill events into two PlayerKillCollections in the constructor. Only hits marked as kills
 * with a non-null shooter count. The dominated collection counts the victims of the given player,
 * and the nemesis collection counts every other shooter. The getters read counts or top players
 * from either collection, using its default threshold of 10 kills and top 3.
 */
using System.Linq;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data
{
    public class PlayerKillsAggregator
    {
        private readonly MatchEventHit[] _matchEventHits;

        private readonly int _playerId;

        private readonly PlayerKillCollection _playerKillCollectionDominated;

        private readonly PlayerKillCollection _playerKillCollectionNemesis;

        public PlayerKillsAggregator(MatchEventHit[] matchEventHits, int playerId)
        {
            _matchEventHits = matchEventHits;
            _playerId = playerId;

            _playerKillCollectionDominated = new PlayerKillCollection();
            _playerKillCollectionNemesis = new PlayerKillCollection();

            AggregateKills();
        }

        private void AggregateKills()
        {
            foreach (var matchEventHit in _matchEventHits.Where(matchEventHit => matchEventHit.WasKilled && matchEventHit.ShooterMatchPlayer != null))
            {
                // On a match the victim's Player is counted; otherwise the shooter is counted,
                // whoever the victim was.
                if(matchEventHit.ShooterMatchPlayerId == _playerId)
                {
                    _playerKillCollectionDominated.Add(matchEventHit.MatchPlayer.Player);
                }
                else
                {
                    _playerKillCollectionNemesis.Add(matchEventHit.ShooterMatchPlayer);
                }
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException if this player was never counted in that collection.
        /// </summary>
        public int GetDominatedKillsFor(Player player)
        {
            return _playerKillCollectionDominated.GetKills(player);
        }

        public int GetNemesisKillsFor(Player player)
        {
            return _playerKillCollectionNemesis.GetKills(player);
        }

        public Player[] GetTopDominatedPlayers()
        {
            return _playerKillCollectionDominated.GetTopPlayers().ToArray();
        }

        public Player[] GetTopNemesisPlayers()
        {
            return _playerKillCollectionNemesis.GetTopPlayers().ToArray();
        }
    }
}
