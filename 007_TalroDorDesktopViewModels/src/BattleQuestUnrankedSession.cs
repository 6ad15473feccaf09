/*
 * Builds a view model for one unranked session from its data model. It lists the players with
 * non-blank names from groups not marked deleted, and keeps a three-state "select all" value in
 * step with each player's IsSelected. A change to a player's IsSelected goes through
 * PlayerOnPropertyChanged to UpdateIsAllPlayersSelected, which sets the aggregate to true, false
 * or null. Setting IsAllPlayersSelected through its property pushes true or false to every player.
 * _suppressPlayerCheckboxChanges is raised during that push so each player's change event does not
 * recompute the aggregate partway through.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Web.Data.Models;

namespace TalroDor.Desktop.ViewModels
{
    public class BattleQuestUnrankedSession : BaseViewModel<BattleQuestUnrankedSession>, IFacilitySessionModel
    {
        /// <summary>
        /// True only while OnIsAllPlayersSelectedChanged is writing IsSelected to the players.
        /// </summary>
        private bool _suppressPlayerCheckboxChanges = false;

        public BattleQuestUnrankedSession(UnrankedSession unrankedSession)
        {
            SessionDate = unrankedSession.SessionDate;
            Name = unrankedSession.Name;
            MaximumSlots = unrankedSession.MaximumSlotCount;
            // Runs before Players is assigned, so the Players null check in
            // OnIsAllPlayersSelectedChanged is what stops it from touching players here.
            IsAllPlayersSelected = true;

            // A player in a single-player group gets a null Group, so only named group names are
            // shown.
            var players = unrankedSession.UnrankedSessionGroups.Where(x => x.IsDeleted == false)
                .SelectMany(x => x.UnrankedSessionGroupPlayers)
                .Where(x => string.IsNullOrWhiteSpace(x.Name) == false)
                .Select(x => new BattleQuestUnrankedSessionPlayer
                {
                    Name = x.Name,
                    Group = x.UnrankedSessionGroup.IsSinglePlayer ? null : x.UnrankedSessionGroup.Name
                });

            Players = new ObservableCollection<BattleQuestUnrankedSessionPlayer>(players);
            // Subscribed after construction, so each player's default IsSelected of true fires no
            // update; that matches IsAllPlayersSelected being set to true above.
            Players.ForEach(x => x.PropertyChanged += PlayerOnPropertyChanged);
            ToggleIsAllPlayersSelectedCommand = new RelayCommand(_ => ToggleIsAllPlayersSelected());
        }

        public ICommand ToggleIsAllPlayersSelectedCommand { get => GetValue<ICommand>(c => c.ToggleIsAllPlayersSelectedCommand); set => SetValue(c => c.ToggleIsAllPlayersSelectedCommand, value); }

        public DateTime SessionDate { get => GetValue<DateTime>(c => c.SessionDate); set => SetValue(c => c.SessionDate, value, c => c.TimeDisplay); }

        public string Name { get => GetValue<string>(c => c.Name); set => SetValue(c => c.Name, value); }

        public int AssignedSlotCount => Players.Count;

        public int MaximumSlots { get => GetValue<int>(c => c.MaximumSlots); set => SetValue(c => c.MaximumSlots, value, c => c.SlotDisplay); }

        /// <summary>
        /// With 3 players and MaximumSlots 8 this gives "3/8".
        /// </summary>
        public string SlotDisplay => "{0}/{1}".FormatWith(AssignedSlotCount, MaximumSlots);

        public string TimeDisplay => SessionDate.ToShortDateString();

        public string FieldName => string.Empty;

        public bool IsUnrankedSession => true;

        public ObservableCollection<BattleQuestUnrankedSessionPlayer> Players { get => GetValue<ObservableCollection<BattleQuestUnrankedSessionPlayer>>(c => c.Players); set => SetValue(c => c.Players, value); }

        public bool? IsAllPlayersSelected
        {
            get => GetValue<bool?>(c => c.IsAllPlayersSelected);
            set
            {
                // The value is stored before OnIsAllPlayersSelectedChanged runs because that
                // method reads IsAllPlayersSelected back.
                SetValue(c => c.IsAllPlayersSelected, value);
                OnIsAllPlayersSelectedChanged();
            }
        }

        private void PlayerOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(BattleQuestUnrankedSessionPlayer.IsSelected))
                UpdateIsAllPlayersSelected();
        }

        private void UpdateIsAllPlayersSelected()
        {
            if (_suppressPlayerCheckboxChanges)
                return;

            // This calls SetValue directly rather than the property setter, so the recomputed
            // aggregate is not pushed back to the players. With no players the result is false;
            // with 2 of 3 selected it is null.
            if (Players.Count == 0 || Players.All(x => x.IsSelected == false))
                SetValue(c => c.IsAllPlayersSelected, false);
            else if (Players.All(x => x.IsSelected))
                SetValue(c => c.IsAllPlayersSelected, true);
            else
                SetValue(c => c.IsAllPlayersSelected, null);
        }

        private void OnIsAllPlayersSelectedChanged()
        {
            // A null value means a mixed selection, so it is not pushed to the players.
            if (IsAllPlayersSelected.HasValue == false || _suppressPlayerCheckboxChanges || Players == null)
                return;

            _suppressPlayerCheckboxChanges = true;
            Players.ForEach(x => x.IsSelected = IsAllPlayersSelected.GetValueOrDefault());
            _suppressPlayerCheckboxChanges = false;
        }

        private void ToggleIsAllPlayersSelected()
        {
            // From the mixed (null) state the toggle goes to false, which clears every player;
            // otherwise it flips the current value.
            if (IsAllPlayersSelected.HasValue == false)
                IsAllPlayersSelected = false;
            else IsAllPlayersSelected = !IsAllPlayersSelected.Value;
        }
    }
}
