/*
 * Keeps the score page's list of target matches, showing the matches of one game mode at a time in
 * the order BubbleSort leaves them, with ranks from 1. Load reads up to 175 stored matches through
 * the target service and runs again whenever a TargetScoresClearedEventArgs event arrives on the
 * hub. A running match added through AddRunningMatch is selected and watched: score changes
 * re-sort and re-rank the filtered list, and when its state reaches Completed its handler is
 * removed and it is saved once. Filter changes are refused while a live match is selected, and
 * list updates go through UiThread.Invoke.
 */
using System;
using TalroDor.Data.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Common.Enums;

using TalroDor.Data;
using TalroDor.Data.Interfaces;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Windows.ViewModels
{
    public class TargetScorePageViewModel : CombatPageViewModel<TargetScorePageViewModel>
    {
        /// <summary>
        /// Upper bound passed to the target service when loading stored matches.
        /// </summary>
        private const int MaximumMatches = 175;

        private readonly ITargetService _targetService;
        /// <summary>
        /// Guards the IsSaved check-and-set in Save so a match is written only once even if
        /// completion is reported more than once.
        /// </summary>
        private readonly object _saveLock = new object();

        public TargetScorePageViewModel()
            : this(Container.GetObject<ITargetService>())
        {
        }

        public TargetScorePageViewModel(ITargetService targetService)
            : base(PelbeNo.Common.Languages.DisplayResources.TargetScores,
                PelbeNo.Common.Languages.DisplayResources.UnrankedGames, "BasicFeature")
        {
            _targetService = targetService;
            // Must exist before Load, because Load calls ChangeFilteredGameMode, which clears and
            // refills this collection.
            FilteredMatches = new ObservableCollection<BaseTargetMatchViewModel>();
            Load();

            // Any clearing of scores rebuilds Matches and the filtered view from storage.
            EventHub.Subscribe<TargetScoresClearedEventArgs>(args => Load());

            // Play is allowed only while the selected match waits on its start; Stop while it
            // waits or runs.
            PlayCommand = new RelayCommand(p => { SelectedMatch.StartMatch(); }, p =>
            {
                return SelectedMatch != null
                       && SelectedMatch.State == MatchPlayState.WaitingOnStart;
            });
            StopCommand = new RelayCommand(p => { SelectedMatch.StopMatch(); }, p =>
            {
                return SelectedMatch != null
                       && (SelectedMatch.State == MatchPlayState.Running
                           || SelectedMatch.State == MatchPlayState.WaitingOnStart);
            });
            // The command parameter must be a TargetGameMode; any other type fails the cast.
            ChangeFilteredGameModeCommand = new RelayCommand(p => { ChangeFilteredGameMode((TargetGameMode)p); });
        }

        public BaseTargetMatchViewModel SelectedMatch
        {
            get { return GetValue(c => c.SelectedMatch); }
            // Setting the selection also notifies IsLiveMatchSelected, which is computed from it.
            set { SetValue(c => c.SelectedMatch, value, p => p.IsLiveMatchSelected); }
        }

        public ObservableCollection<BaseTargetMatchViewModel> Matches
        {
            get { return GetValue(c => c.Matches); }
            private set { SetValue(c => c.Matches, value); }
        }

        public TargetGameMode FilteredGameMode
        {
            get { return GetValue(c => c.FilteredGameMode); }
            private set { SetValue(c => c.FilteredGameMode, value); }
        }

        public ObservableCollection<BaseTargetMatchViewModel> FilteredMatches
        {
            get { return GetValue(c => c.FilteredMatches); }
            private set { SetValue(c => c.FilteredMatches, value); }
        }

        public bool IsLiveMatchSelected
        {
            // The default MatchPlayState counts as live alongside Running, and this flag makes
            // ChangeFilteredGameMode do nothing.
            get { return SelectedMatch != null && (SelectedMatch.State == default(MatchPlayState) || SelectedMatch.State == MatchPlayState.Running); }
        }

        public ICommand ChangeFilteredGameModeCommand
        {
            get { return GetValue(c => c.ChangeFilteredGameModeCommand); }
            private set { SetValue(c => c.ChangeFilteredGameModeCommand, value); }
        }

        public void AddRunningMatch(BaseTargetMatchViewModel match)
        {
            // The filter switches to the match's mode before the match is selected, because once a
            // live match is selected ChangeFilteredGameMode returns early.
            UiThread.Invoke(() =>
            {
                Matches.Add(match);
                ChangeFilteredGameMode(match.GameMode);
                SelectedMatch = match;
                // The handler stays attached until the match reports Completed.
                match.PropertyChanged += LiveMatchOnPropertyChanged;
            });
        }

        private void SortFilteredMatches()
        {
            // Ranks follow the order the sort leaves, starting at 1: with three filtered matches
            // the first gets rank 1 and the last rank 3.
            FilteredMatches.BubbleSort();
            int rank = 1;
            foreach (BaseTargetMatchViewModel match in FilteredMatches)
                match.Rank = rank++;
        }

        private void LiveMatchOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<BaseTargetMatchViewModel>(c => c.State))
            {
                var match = (BaseTargetMatchViewModel)sender;
                if (match.State == MatchPlayState.Completed)
                {
                    // Detaching here means later state changes of a completed match cannot trigger
                    // another save.
                    match.PropertyChanged -= LiveMatchOnPropertyChanged;
                    OnPropertyChanged(c => c.IsLiveMatchSelected);
                    Save(match);
                }
                // A state change can alter whether Play and Stop are enabled, so commands re-query
                // CanExecute.
                RelayCommand.FireCanExecuteChanged();
            }
            if (e.PropertyName == GetPropertyName<BaseTargetMatchViewModel>(c => c.Score))
            {
                // Sorting reorders the bound FilteredMatches collection, so it is marshalled to
                // the UI thread.
                UiThread.Invoke(SortFilteredMatches);
            }
        }

        private IEnumerable<BaseTargetMatchViewModel> GetFilteredList()
        {
            // Each mode maps to one concrete match view model type; a mode without a case throws.
            switch (FilteredGameMode)
            {
                case TargetGameMode.TacticalAssault:
                    return Matches.OfType<TargetTacticalAssaultMatchViewModel>();
                case TargetGameMode.TacticalCourse:
                    return Matches.OfType<TargetTacticalCourseMatchViewModel>();
                case TargetGameMode.ShootingGallery:
                    return Matches.OfType<TargetShootingGalleryMatchViewModel>();
                case TargetGameMode.SimonSays:
                    return Matches.OfType<TargetSimonSaysMatchViewModel>();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void Load()
        {
            // Each stored record is wrapped by BaseTargetMatchViewModel.Create.
            Matches = new ObservableCollection<BaseTargetMatchViewModel>(
                _targetService.GetMatches<TargetMatch>(MaximumMatches)
                    .Select(BaseTargetMatchViewModel.Create));
            // The filter starts on the mode of the last loaded match, or on the default mode when
            // nothing was loaded.
            BaseTargetMatchViewModel lastMatch = Matches.LastOrDefault();
            ChangeFilteredGameMode(lastMatch == null ? default(TargetGameMode) : lastMatch.GameMode);
        }

        private void ChangeFilteredGameMode(TargetGameMode changeTo)
        {
            // While a live match is selected the filter stays put, keeping the running match in
            // view.
            if (IsLiveMatchSelected)
                return;

            UiThread.Invoke(() =>
            {
                FilteredGameMode = changeTo;
                FilteredMatches.Clear();
                FilteredMatches.AddRange(GetFilteredList());
                SortFilteredMatches();
                // Selects the first match after sorting, or null when the mode has none.
                SelectedMatch = FilteredMatches.FirstOrDefault();
            });
        }

        private void Save(BaseTargetMatchViewModel match)
        {
            lock (_saveLock)
            {
                // Null and already-saved matches are ignored; the flag is set before the service
                // call.
                if (match == null || match.IsSaved)
                    return;
                match.IsSaved = true;
                _targetService.SaveMatch(ToTargetMatch(match));
            }
        }

        /// <summary>
        /// The stored record of a played match, of its own kind.
        /// </summary>
        private static TargetMatch ToTargetMatch(BaseTargetMatchViewModel match)
        {
            // Matched by interface in this order; a match implementing none of the four throws.
            switch (match)
            {
                case ITargetMatchShootingGallery shootingGallery: return new TargetMatchShootingGallery(shootingGallery);
                case ITargetMatchSimonSays simonSays: return new TargetMatchSimonSays(simonSays);
                case ITargetMatchTacticalAssault tacticalAssault: return new TargetMatchTacticalAssault(tacticalAssault);
                case ITargetMatchTacticalCourse tacticalCourse: return new TargetMatchTacticalCourse(tacticalCourse);
                default: throw new ArgumentOutOfRangeException(nameof(match));
            }
        }
    }
}
