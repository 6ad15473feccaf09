/*
 * Groups a team's match-time player view models, wrapping each game player of the team in a new
 * match player.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestMatchTeamViewModel : BaseViewModel<BattleQuestMatchTeamViewModel>
    {
        #region Construction

        public BattleQuestMatchTeamViewModel(BattleQuestGameTeamViewModel gameTeam)
        {
            GameTeam = gameTeam;
        }

        #endregion Construction

        #region Properties

        public BattleQuestGameTeamViewModel GameTeam
        {
            get { return GetValue(c => c.GameTeam); }
            set { SetValue(c => c.GameTeam, value); }
        }

        /// <summary>
        /// Stays null until AddPlayers runs, so AddPlayer must not be called before it.
        /// </summary>
        public ObservableCollection<BattleQuestMatchPlayerViewModel> Players
        {
            get { return GetValue(c => c.Players); }
            set { SetValue(c => c.Players, value); }
        }

        #endregion Properties

        #region Methods

        public void AddPlayers(IEnumerable<BattleQuestGamePlayerViewModel> players)
        {
            // Replaces the whole collection rather than appending, so any players added earlier
            // are dropped.
            Players = new ObservableCollection<BattleQuestMatchPlayerViewModel>(players.Select(x => new BattleQuestMatchPlayerViewModel(x)));
        }

        public void AddPlayer(BattleQuestMatchPlayerViewModel player)
        {
            Players.Add(player);
        }

        #endregion Methods
    }
}
