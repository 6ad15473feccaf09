/*
 * Models one game entry in a game list: its name, game mode, duration, chosen show and a player
 * roster with commands for adding, removing, team assignment, renaming, role setting and copying
 * players. Options such as default duration, mode, teams and roles come from
 * Parent.Parent.Options, and shows come from Parent.AllAvailableShows filtered by the current
 * mode. Each player added through AddPlayer is subscribed so that its IsSelected changes recompute
 * the tri-state IsAllPlayersSelected, while setting that property pushes the value down to every
 * player. The constructor must assign Parent before building commands and loading defaults,
 * because all of them read through it.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using TalroDor.Common.Services;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common;
using Container = PelbeNo.Common.Container;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Windows.Extensions;
using PelbeNo.Common.Extensions;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestGameViewModel : BaseViewModel<BattleQuestGameViewModel>
    {
        /// <summary>
        /// Raised while OnIsAllPlayersSelectedChanged writes IsSelected on each player, so the
        /// resulting player events do not recompute the header state mid-loop; without it,
        /// selecting the first of several players would set the header to null and the (bool) cast
        /// in the loop would throw on the next player.
        /// </summary>
        private bool _suppressPlayerCheckboxChanges;
        /// <summary>
        /// Resolved once from the container when the view model is built; AreShowsEnabled asks it
        /// afresh on every read.
        /// </summary>
        private readonly ILicenseProvider _licenseProvider = Container.GetObject<ILicenseProvider>();

        public BattleQuestGameViewModel( BattleQuestGameListViewModel parent )
        {
            Players = new ObservableCollection<BattleQuestGamePlayerViewModel>( );

            // Must exist before LoadDefaults runs, because setting Type calls LoadAvailableShows,
            // which refills this collection.
            AvailableShows = new ObservableCollection<PlayPageShowViewModel>();
            IsAllPlayersSelected = false;
            Parent               = parent;
            SetVisibleGameCommand    = Parent.SetVisibleGameCommand;
            OpenGameLoaderCommand    = Parent.Parent.OpenGameLoaderCommand;
            AddPlayerCommand         = new RelayCommand<int>(p => AddPlayer(p));
            ResetCommand             = new RelayCommand(p => Reset());
            // Allowed only for 2 up to the number of teams defined in options.
            AutoTeamCommand          = new RelayCommand<int>( AutoTeam, teamCount => teamCount > 1 && teamCount <= Parent.Parent.Options.Teams.Count );
            // Enabled when the header is true or null, meaning at least one player is selected.
            DeleteSelectedCommand    = new RelayCommand(p => DeleteSelected(), p => IsAllPlayersSelected != false);
            CopyPlayersCommand       = new RelayCommand(p => CopyPlayers());
            RandomizeSelectedPlayerNamesCommand = new RelayCommand(p => RandomizeSelectedPlayerNames(), p => IsAllPlayersSelected != false );
            SetSelectedPlayersRoleCommand       = new RelayCommand<int>( SetSelectedPlayersRole, roleId => IsAllPlayersSelected != false );
            LoadDefaults();
            LoadAvailableShows();
            LoadAvailableRoles();
            // Built last and given this instance, after defaults, shows and roles are loaded.
            ImportPlayers = new BattleQuestImportPlayersViewModel(this);
        }

        //commands
        public BattleQuestGameListViewModel Parent
        {
            get { return GetValue<BattleQuestGameListViewModel>(x => x.Parent); }
            set { SetValue(x => x.Parent, value); }
        }
        public bool AreShowsEnabled => _licenseProvider.IsFeatureEnabled("Shows");
        public ICommand SetVisibleGameCommand
        {
            get { return GetValue<ICommand>(x => x.SetVisibleGameCommand); }
            set { SetValue(x => x.SetVisibleGameCommand, value); }
        }
        public ICommand OpenGameLoaderCommand
        {
            get { return GetValue<ICommand>(x => x.OpenGameLoaderCommand); }
            set { SetValue(x => x.OpenGameLoaderCommand, value); }
        }
        public ICommand AddPlayerCommand
        {
            get { return GetValue<ICommand>(x => x.AddPlayerCommand); }
            set { SetValue(x => x.AddPlayerCommand, value); }
        }
        public ICommand ResetCommand
        {
            get { return GetValue<ICommand>(x => x.ResetCommand); }
            set { SetValue(x => x.ResetCommand, value); }
        }
        public ICommand AutoTeamCommand
        {
            get { return GetValue<ICommand>(x => x.AutoTeamCommand); }
            set { SetValue(x => x.AutoTeamCommand, value); }
        }
        public ICommand DeleteSelectedCommand
        {
            get { return GetValue<ICommand>(x => x.DeleteSelectedCommand); }
            set { SetValue(x => x.DeleteSelectedCommand, value); }
        }
        public ICommand CopyPlayersCommand
        {
            get { return GetValue<ICommand>(x => x.CopyPlayersCommand); }
            set { SetValue(x => x.CopyPlayersCommand, value); }
        }
        public ICommand RandomizeSelectedPlayerNamesCommand
        {
            get { return GetValue<ICommand>(x => x.RandomizeSelectedPlayerNamesCommand); }
            set { SetValue(x => x.RandomizeSelectedPlayerNamesCommand, value); }
        }
        public ICommand SetSelectedPlayersRoleCommand
        {
            get { return GetValue<ICommand>(x => x.SetSelectedPlayersRoleCommand); }
            set { SetValue(x => x.SetSelectedPlayersRoleCommand, value); }
        }
        //commands

        public BattleQuestImportPlayersViewModel ImportPlayers
        {
            get { return GetValue<BattleQuestImportPlayersViewModel>(x => x.ImportPlayers); }
            set { SetValue(x => x.ImportPlayers, value); }
        }
        public bool IsSelected
        {
            get { return GetValue<bool>(x => x.IsSelected); }
            set { SetValue(x => x.IsSelected, value); }
        }
        /// <summary>
        /// True when every player is selected, false when none are or the roster is empty, null
        /// when only some are; only the true and false values are pushed to the players.
        /// </summary>
        public bool? IsAllPlayersSelected
        {
            get { return GetValue<bool?>(x => x.IsAllPlayersSelected); }
            set
            {
                SetValue(x => x.IsAllPlayersSelected, value);
                OnIsAllPlayersSelectedChanged();
            }
        }
        public String Name
        {
            get { return GetValue<String>(x => x.Name); }
            set { SetValue(x => x.Name, value); }
        }
        /// <summary>
        /// Changing the mode refilters AvailableShows and may clear ShowId.
        /// </summary>
        public GameModeType Type
        {
            get { return GetValue<GameModeType>(x => x.Type); }
            set
            {
                SetValue(x => x.Type, value);
                LoadAvailableShows();
            }
        }
        public double DurationMinutes
        {
            get { return GetValue<double>(x => x.DurationMinutes); }
            set { SetValue(x => x.DurationMinutes, value); }
        }
        /// <summary>
        /// Rounds to whole seconds, e.g. 2.5 minutes gives 150 and 1.2345 minutes gives 74.07,
        /// rounded to 74.
        /// </summary>
        public int DurationSeconds => (int) Math.Round(DurationMinutes * 60);
        public ObservableCollection<BattleQuestGamePlayerViewModel> Players
        {
            get { return GetValue<ObservableCollection<BattleQuestGamePlayerViewModel>>(x => x.Players); }
            set { SetValue(x => x.Players, value); }
        }
        public ObservableCollection<PlayPageShowViewModel> AvailableShows
        {
            get { return GetValue<ObservableCollection<PlayPageShowViewModel>>(x => x.AvailableShows); }
            set { SetValue(x => x.AvailableShows, value); }
        }
        public ObservableCollection<BattleQuestRoleViewModel> AvailableRoles
        {
            get { return GetValue<ObservableCollection<BattleQuestRoleViewModel>>(x => x.AvailableRoles); }
            set { SetValue(x => x.AvailableRoles, value); }
        }
        public Guid ShowId
        {
            get { return GetValue<Guid>(x => x.ShowId); }
            set { SetValue(x => x.ShowId, value); }
        }

        private void LoadDefaults()
        {
            var options = Parent.Parent.Options;
            DurationMinutes = options.DefaultDurationMinutes;
            Type = options.DefaultGameModeType;
        }

        /// <summary>
        /// Does nothing while the Shows feature is disabled. A BattleQuest game sees every show;
        /// any other mode sees shows with no mode or a matching one. After the refill, a ShowId no
        /// longer in the list is cleared, otherwise a change notification is raised so bindings
        /// re-read it against the new list.
        /// </summary>
        public async void LoadAvailableShows()
        {
            if (!AreShowsEnabled) return;
            var filteredShows = Parent.AllAvailableShows.Where(x => Type == GameModeType.BattleQuest || x.GameModeType == null || x.GameModeType == Type);
            await AvailableShows.ClearAndAddRangeOnUi(filteredShows);
            if (ShowId != Guid.Empty && AvailableShows.All(x => x.ShowId != ShowId))
                ShowId = Guid.Empty;
            else
                OnPropertyChanged(x => x.ShowId);
        }
        public void LoadAvailableRoles()
        {
            // Assigns the options' Roles collection itself, so both share one instance.
            AvailableRoles = Parent.Parent.Options.Roles;
        }

        public IEnumerable<BattleQuestGamePlayerViewModel> AddPlayer(int playerCount)
        {
            // Passes the names already in the roster to the generator along with the count.
            var newNames = PlayerNameGenerator.GetNames(playerCount, Players.Select(x => x.Name).ToList());
            // Each new player is routed through the single-player overload so it is subscribed and
            // matches the header state.
            var players = Enumerable.Range(0, playerCount).Select(x => new BattleQuestGamePlayerViewModel(this) {Name = newNames[x]}).ToList();
            players.ForEach(AddPlayer);
            return players;
        }
        public void AddPlayer(BattleQuestGamePlayerViewModel player)
        {
            // Keeps the header true after adding: when every player is selected the newcomer is
            // too. Set before subscribing, so it raises no recount.
            if (IsAllPlayersSelected == true)
                player.IsSelected = true;
            Players.AddOnUi(player);
            player.PropertyChanged += PlayerOnPropertyChanged;
        }
        private void RemovePlayer(BattleQuestGamePlayerViewModel player)
        {
            // Unsubscribed first so the removed player no longer affects the header, then the
            // state is recomputed, e.g. removing the only unselected player from a partial
            // selection turns null into true.
            player.PropertyChanged -= PlayerOnPropertyChanged;
            Players.RemoveOnUi(player);
            UpdateIsAllPlayersSelected();
        }
        private void OnIsAllPlayersSelectedChanged()
        {
            // Null is never pushed down; it only arises from individual player changes.
            if (IsAllPlayersSelected == null || _suppressPlayerCheckboxChanges) return;
            _suppressPlayerCheckboxChanges = true;
            Players.ForEach(x => x.IsSelected = (bool)IsAllPlayersSelected);
            _suppressPlayerCheckboxChanges = false;
        }
        private void PlayerOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(BattleQuestGamePlayerViewModel.IsSelected))
                UpdateIsAllPlayersSelected();
        }
        private void UpdateIsAllPlayersSelected()
        {
            if (_suppressPlayerCheckboxChanges) return;
            // Writes through SetValue rather than the property setter, so the computed state is
            // not pushed back onto the players.
            if (Players.Count == 0 || Players.All(x => !x.IsSelected)) //nothing is selected
                SetValue(x => x.IsAllPlayersSelected, false);
            else if (Players.All(x => x.IsSelected)) //all players are selected
                SetValue(x => x.IsAllPlayersSelected, true);
            else //some players are selected
                SetValue(x => x.IsAllPlayersSelected, (bool?)null);
        }
        private void Reset()
        {
            // Works on a copy because RemovePlayer changes Players while the list is walked.
            Players.ToList().ForEach(RemovePlayer);
        }

        /*
         * distribute players among teams as evenly as possible
         * 7 players and 2 teams => 4 on one team, 3 on the other and the teams will be assigned randomly
         * or more specifically, a random team will receive 1 extra player
         */
        private void AutoTeam(int teamCount)
        {
            var teamOptions = Parent.Parent.Options.Teams; //teams in options
            if (teamCount == 1 || teamCount > teamOptions.Count) return; //applicable validation is done at the command level and shouldn't occur but prevent exceptions just in case

            var teams = teamOptions.Take(teamCount).ToList(); //the list of teams that will be used
            // Base share by integer division, e.g. 7 players and 2 teams gives 3 each.
            var playersPerTeam = Players.Count / teamCount;
            var teamIdAvailableDictionary = teams.ToDictionary(x => x.Id, x => playersPerTeam);
            while (teamIdAvailableDictionary.Sum(x => x.Value) < Players.Count) //# of players no longer equal to # required
            {
                // Adds one slot to the team with the fewest, ties broken by lowest Id; with teams
                // 1 and 2 at 3 each, team 1 rises to 4 and the total reaches 7.
                var selectedTeam = teamIdAvailableDictionary.OrderBy(x => x.Value).ThenBy(x => x.Key).First();
                teamIdAvailableDictionary[selectedTeam.Key]++;
            }
            // Drops teams left with no slots, e.g. 1 player and 3 teams gives counts 1, 0, 0 and
            // keeps only the first team.
            teamIdAvailableDictionary.Where(x => x.Value == 0).ToList().ForEach(x => teamIdAvailableDictionary.Remove(x.Key));
            // Counts players per current TeamId, for comparison with the shuffled (team, count)
            // sequence.
            var oldAssignment = Players.GroupBy(x => x.TeamId).ToDictionary(x => x.Key, x => x.Count());
            do
            {
                // Reshuffles the team order while more than one team remains and the sequence
                // matches the current grouping.
                teamIdAvailableDictionary = teamIdAvailableDictionary.Shuffle().ToDictionary(x => x.Key, x => x.Value);
            } while (teamIdAvailableDictionary.Count > 1 && oldAssignment.SequenceEqual(teamIdAvailableDictionary)); //make sure that the assignment is always changed
            // Fills teams in shuffled order and in roster order: with order team 2 (3 slots) then
            // team 1 (4 slots), the first three players join team 2 and the next four join team 1.
            foreach (var player in Players)
            {
                // Always finds a team, since total slots equal the player count.
                var selectedTeam = teamIdAvailableDictionary.First(x => x.Value > 0);
                player.TeamId = selectedTeam.Key;
                teamIdAvailableDictionary[selectedTeam.Key]--;
            }
        }
     
        private void DeleteSelected()
        {
            Players.Where(x => x.IsSelected).ToList().ForEach(RemovePlayer);
        }
        private void CopyPlayers()
        {
            IEnumerable<BattleQuestGamePlayerViewModel> players = Players;
            // Only a partial selection narrows the copy; when all or none are selected, every name
            // is copied.
            if (IsAllPlayersSelected == null)
                players = players.Where(x => x.IsSelected);
            // One name per line.
            var playerList = string.Join("\n", players.Select(x => x.Name));
            try
            {
                Clipboard.SetText(playerList);
            }
            catch (Exception) { }
        }
        private void RandomizeSelectedPlayerNames()
        {
            var players = Players.Where(x => x.IsSelected).ToList();
            if (!players.Any()) return;
            // Every current name, including those about to be replaced, goes to the generator; new
            // names are then assigned in roster order.
            var newNames = PlayerNameGenerator.GetNames(players.Count, Players.Select(x => x.Name).ToList());
            for (var i = 0; i < players.Count; i++)
            {
                players[i].Name = newNames[i];
            }
        }
        private void SetSelectedPlayersRole(int roleId)
        {
            var players = Players.Where(x => x.IsSelected).ToList();
            if (!players.Any()) return;
            // Sets the given role id on each selected player as passed.
            players.ForEach(x=> x.RoleId = roleId);
        }
    }
}
