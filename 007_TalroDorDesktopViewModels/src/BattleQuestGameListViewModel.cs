/*
 * Keeps the list of battle quest games for a sub-page of the play page. It creates games with a
 * time-stamped name, deletes the checked ones, picks which game is shown for editing, and loads
 * the facility's shows for the games' show pickers. A tri-state IsAllSelected is kept in step with
 * each game's IsSelected in both directions, and _suppressCheckboxChanges stops the two handlers
 * from feeding each other during a bulk update. Shows are fetched on a thread-pool thread at
 * construction and again on each PageLoaded, and after each fetch every game reloads its show
 * list.
 */
using TalroDor.Data.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using Container = PelbeNo.Common.Container;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestGameListViewModel : BattleQuestBaseSubPageViewModel<BattleQuestGameListViewModel>
    {
        /// <summary>
        /// True only while OnIsAllSelectedChanged pushes a value to every game, so
        /// GamePropertyChanged ignores the IsSelected changes this causes and does not recompute
        /// IsAllSelected partway through the loop.
        /// </summary>
        private bool _suppressCheckboxChanges = false;

        private readonly IShowService _showService = Container.GetObject<IShowService>();

        public BattleQuestGameListViewModel(BattleQuestPlayPageViewModel parent)
        {
            Parent = parent;

            Games = new ObservableCollection<BattleQuestGameViewModel>();

            AddGameCommand = new RelayCommand<bool>(AddGame);
            IsAllSelected = false;
            SetVisibleGameCommand = new RelayCommand<BattleQuestGameViewModel>(SetVisibleGame);
            // The delete command can run when IsAllSelected is true or null (all or some games
            // checked); only false blocks it.
            DeleteSelectedCommand = new RelayCommand(p => DeleteSelected(), p => IsAllSelected != false);

            LoadShows();
        }

        public BattleQuestPlayPageViewModel Parent
        {
            get { return GetValue<BattleQuestPlayPageViewModel>(c => c.Parent); }
            set { SetValue(c => c.Parent, value); }
        }

        public ICommand AddGameCommand
        {
            get { return GetValue<ICommand>(c => c.AddGameCommand); }
            set { SetValue(c => c.AddGameCommand, value); }
        }

        public ICommand DeleteSelectedCommand
        {
            get { return GetValue<ICommand>(c => c.DeleteSelectedCommand); }
            set { SetValue(c => c.DeleteSelectedCommand, value); }
        }

        public ObservableCollection<BattleQuestGameViewModel> Games
        {
            get { return GetValue<ObservableCollection<BattleQuestGameViewModel>>(c => c.Games); }
            set { SetValue(c => c.Games, value); }
        }

        public ICommand SetVisibleGameCommand
        {
            get { return GetValue<ICommand>(c => c.SetVisibleGameCommand); }
            set { SetValue(c => c.SetVisibleGameCommand, value); }
        }

        public BattleQuestGameViewModel VisibleGame
        {
            get { return GetValue<BattleQuestGameViewModel>(c => c.VisibleGame); }
            set { SetValue(c => c.VisibleGame, value); }
        }
        public List<PlayPageShowViewModel> AllAvailableShows
        {
            get { return GetValue<List<PlayPageShowViewModel>>(c => c.AllAvailableShows); }
            set { SetValue(c => c.AllAvailableShows, value); }
        }

        /// <summary>
        /// The setter pushes the value down to the games through OnIsAllSelectedChanged, while
        /// GamePropertyChanged writes through SetValue directly, so a recomputed value never
        /// cascades back to the games.
        /// </summary>
        public bool? IsAllSelected
        {
            get { return GetValue<bool?>(c => c.IsAllSelected); }
            set
            {
                SetValue(c => c.IsAllSelected, value);
                OnIsAllSelectedChanged();
            }
        }

        public override void PageLoaded()
        {
            base.PageLoaded();
            LoadShows();
        }

        public override void PageSelected(bool isReselect)
        {
            base.PageSelected(isReselect);
            // Clears the game open for editing every time the page is selected, reselection
            // included.
            VisibleGame = null;
        }

        private void AddGame(bool startEdit)
        {
            // The name is the current local time followed by " Mission", for example 14:05:09
            // gives "14:05:09 Mission". Two games added in the same second get the same name.
            var name = string.Format("{0:HH:mm:ss} Mission", DateTime.Now);
            var game = new BattleQuestGameViewModel(this)
            {
                Name = name
            };
            // This subscription is what lets a game's checkbox change update IsAllSelected.
            game.PropertyChanged += GamePropertyChanged;
            Games.Add(game);

            // The command parameter decides whether the new game is opened at once.
            if (startEdit)
                SetVisibleGame(game);
        }

        private void DeleteSelected()
        {
            // ToList takes a snapshot first, because Games cannot be changed while it is being
            // enumerated.
            var selected = Games
                .Where(x => x.IsSelected)
                .ToList();

            Games.RemoveRangeOnUi(selected);
            // Resets the header checkbox. The setter also sets every remaining game to unselected,
            // and they already are.
            IsAllSelected = false;
        }

        private void SetVisibleGame(BattleQuestGameViewModel game)
        {
            VisibleGame = game;
        }

        private void OnIsAllSelectedChanged()
        {
            // Null (the mixed state) is never pushed down to the games. A re-entrant call made
            // while the flag is set also returns here.
            if (!IsAllSelected.HasValue || _suppressCheckboxChanges)
                return;

            _suppressCheckboxChanges = true;
            Games.ForEach(x => x.IsSelected = IsAllSelected.Value);
            _suppressCheckboxChanges = false;
        }

        private void GamePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Recomputes the tri-state value. With three games, two checked gives null, all three
            // gives true, and none gives false.
            if (e.PropertyName == nameof(BattleQuestGameViewModel.IsSelected) && !_suppressCheckboxChanges)
            {
                // Check if all are currently selected after this change
                if (Games.All(x => x.IsSelected))
                    SetValue(c => c.IsAllSelected, true);
                // Check if all are currently unselected after this change
                else if (Games.All(x => !x.IsSelected))
                    SetValue(c => c.IsAllSelected, false);
                else
                    SetValue(c => c.IsAllSelected, null);
            }
        }

        private void LoadShows()
        {
            // Runs on a thread-pool thread, so AllAvailableShows is assigned from that thread
            // rather than the UI thread.
            ThreadPool.QueueUserWorkItem(s =>
            {
                // Keeps shows that are not deleted and whose FacilityId equals GetFacilityId(),
                // sorted by name. A show with EnableAllGameModes gets a null GameModeType; any
                // other show keeps its own.
                var shows = _showService.GetShows()
                    .Where(x => !x.IsDeleted && x.FacilityId == GetFacilityId())
                    .OrderBy(x => x.Name)
                    .Select(x => new PlayPageShowViewModel
                    {
                        ShowId = x.Id,
                        ShowName = x.Name,
                        GameModeType = x.EnableAllGameModes
                            ? (GameModeType?)null
                            : x.GameModeType
                    })
                    .ToList();
                // The "no show" entry with Guid.Empty is inserted after sorting, so it always
                // comes first.
                shows.Insert(0, new PlayPageShowViewModel
                {
                    ShowId = Guid.Empty,
                    ShowName = PelbeNo.Common.Languages.DisplayResources.NoShow
                });
                AllAvailableShows = shows;
                // Each game rebuilds its show choices from the list just assigned.
                Games.ForEach(x => x.LoadAvailableShows());
            });
        }
    }
}
