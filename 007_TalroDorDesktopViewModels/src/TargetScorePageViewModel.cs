/*
 * Drives the leaderboard page for target matches. It keeps a ranked list of stored matches of the
 * same kind as the current match and runs the page's play, stop, back and clear commands. Add
 * installs a new current match, reloads up to 50 stored matches whenever the match type changes,
 * and subscribes to the match's Completed event. While a match runs, a one-second dispatcher timer
 * re-inserts the current match at its sorted position so its rank updates live. Completion or Stop
 * halts the timer and re-sorts, and completion also saves the match once through the target
 * service. Every command's availability depends on SelectedMatch and its State.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Data.Services;
using PelbeNo.Common;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;

namespace TalroDor.Desktop.ViewModels
{
    public class TargetScorePageViewModel : IcePageViewModel<TargetScorePageViewModel>
    {
        private readonly ITargetService _targetService;

        /// <summary>
        /// Resolves the target service from the container and chains to the main constructor.
        /// </summary>
        public TargetScorePageViewModel()
            : this(Container.GetObject<ITargetService>())
        {
        }

        /// <summary>
        /// A field initializer, so it runs before either constructor body.
        /// </summary>
        private readonly INotificationService _notificationService = Container.GetObject<INotificationService>();

        public TargetScorePageViewModel(ITargetService targetService)
            : base(DisplayResources.TargetScores, IcePageType.TargetScores)
        {
            _targetService = targetService;
            FilteredMatches = new ObservableCollection<BaseTargetMatchViewModel>();

            // The timer already exists here because of its field initializer. This sets only its
            // interval and handler, and ticking begins in PlayGame.
            _dispatcherTimer.Interval = TimeSpan.FromSeconds(1);
            _dispatcherTimer.Tick += _dispatcherTimer_Tick;
            PlayCommand = new RelayCommand(PlayGame, CanPlayGame);
            StopCommand = new RelayCommand(StopGame, CanStopGame);
            BackCommand = new RelayCommand(Back, CanBack);
            ClearCommand = new RelayCommand(Clear, CanClear);
            // HasOpenAlternateWindows is computed from the helper and has no setter, so a change
            // notification is raised by hand each time an alternate window changes.
            EventHub.Subscribe<AlternateWindowChangedEventArgs>(OnAlternateWindowChangedEventArgs);
        }

        private void OnAlternateWindowChangedEventArgs(AlternateWindowChangedEventArgs obj)
        {
            OnPropertyChanged(x => x.HasOpenAlternateWindows);
        }

        /// <summary>
        /// Bound to the UI dispatcher, so each tick runs on the UI thread, where FilteredMatches
        /// can be changed directly.
        /// </summary>
        private readonly DispatcherTimer _dispatcherTimer = new DispatcherTimer(DispatcherPriority.Background,UiThread.Dispatcher);

        /// <summary>
        /// The IsClearning flag blocks a second run while the awaits are pending. All stored
        /// matches are deleted and the list is emptied. A current match that is not completed is
        /// then put back so it stays visible. A failure becomes an error notification, and the
        /// finally block always resets the flag and re-queries commands.
        /// </summary>
        private async void Clear(object obj)
        {
            if (IsClearning) return;
            try
            {
                IsClearning = true;
                await _targetService.DeleteAllMatches();
                await FilteredMatches.ClearOnUi();
                // CanClear requires SelectedMatch to be non-null before this command can run.
                if (SelectedMatch.State != MatchPlayState.Completed)
                {
                    await FilteredMatches.AddOnUi(SelectedMatch);
                }
                _notificationService.Success(DisplayResources.TargetMatchLeaderboardCleared);
            }
            catch (Exception ex)
            {
                _notificationService.Error(ex.Message);
            }
            finally
            {
                IsClearning = false;
                RelayCommand.FireCanExecuteChanged();
            }
        }
        public bool IsClearning
        {
            get { return GetValue(c => c.IsClearning); }
            set { SetValue(c => c.IsClearning, value); }
        }


        /// <summary>
        /// Clearing needs a current match and is refused while that match is in progress.
        /// </summary>
        private bool CanClear(object arg)
        {
            return !IsClearning
                   && SelectedMatch != null
                   && SelectedMatch.State != MatchPlayState.InProgress;
        }

        public bool HasOpenAlternateWindows => AlternateWindowHelper.HasOpenAlternateWindows;

        public ICommand BackCommand
        {
            get { return GetValue(c => c.BackCommand); }
            set { SetValue(c => c.BackCommand, value); }
        }

        public ObservableCollection<BaseTargetMatchViewModel> FilteredMatches
        {
            get { return GetValue(c => c.FilteredMatches); }
            private set { SetValue(c => c.FilteredMatches, value); }
        }

        public ICommand PlayCommand
        {
            get { return GetValue(c => c.PlayCommand); }
            set { SetValue(c => c.PlayCommand, value); }
        }

        public BaseTargetMatchViewModel SelectedMatch
        {
            get { return GetValue(c => c.SelectedMatch); }
            set { SetValue(c => c.SelectedMatch, value); }
        }

        public ICommand StopCommand
        {
            get { return GetValue(c => c.StopCommand); }
            set { SetValue(c => c.StopCommand, value); }
        }
        public ICommand ClearCommand
        {
            get { return GetValue(c => c.ClearCommand); }
            set { SetValue(c => c.ClearCommand, value); }
        }

        /// <summary>
        /// The most stored matches GetTargetMatches loads for one match type.
        /// </summary>
        private const int MatchLimit = 50;
        /// <summary>
        /// A null match is ignored. The previous match's Completed handler is removed first, so a
        /// replaced match can no longer sort or save through this page. On the first call
        /// SelectedMatch is null, so the type check passes and the stored list is loaded. A new
        /// match is inserted at index 0 and all ranks are renumbered; it reaches its sorted
        /// position later, through the timer or a sort.
        /// </summary>
        public void Add(BaseTargetMatchViewModel match)
        {
            if (match == null) return;
            if (SelectedMatch != null)
            {
                SelectedMatch.Completed -= Match_Completed;
            }
            //If the match type has changed
            if (SelectedMatch?.GetType() != match.GetType())
            {
                var filteredMatches =
                    GetTargetMatches(match.GetType())
                        .Select(BaseTargetMatchViewModel.Create);

                FilteredMatches.ClearAndAddRange(filteredMatches);

                SortFilteredMatches();

            }
            // Clears every flag so that only the incoming match ends up selected.
            FilteredMatches.ForEach(x => x.IsSelected = false);
            if (!FilteredMatches.Contains(match))
            {
                FilteredMatches.InsertOnUi(0, match);
                UpdateFilterMatchRanks();
            }

            match.IsSelected = true;
            match.Completed += Match_Completed;
            SelectedMatch = match;
        }



        /// <summary>
        /// Maps the view-model type to its stored entity type. For example,
        /// TargetSimonSaysMatchViewModel reads GetMatches&lt;TargetMatchSimonSays&gt;(50). Any
        /// other type throws an ArgumentException carrying the type's full name.
        /// </summary>
        private IEnumerable<ITargetMatch> GetTargetMatches(Type type)
        {
            if (type == typeof(TargetShootingGalleryMatchViewModel))
            {
                return _targetService.GetMatches<TargetMatchShootingGallery>(MatchLimit);
            }
            if (type == typeof(TargetSimonSaysMatchViewModel))
            {
                return _targetService.GetMatches<TargetMatchSimonSays>(MatchLimit);
            }
            if (type == typeof(TargetTacticalAssaultMatchViewModel))
            {
                return _targetService.GetMatches<TargetMatchTacticalAssault>(MatchLimit);
            }
            if (type == typeof(TargetTacticalCourseMatchViewModel))
            {
                return _targetService.GetMatches<TargetMatchTacticalCourse>(MatchLimit);
            }
            throw new ArgumentException(type.FullName);
        }

        /// <summary>
        /// The timer stops first so that no later tick reorders the list. The handler is removed so
        /// completion is handled once, and then the list is sorted, the match is saved and command
        /// states are refreshed.
        /// </summary>
        private void Match_Completed(object sender, EventArgs e)
        {
            _dispatcherTimer.Stop();
            SelectedMatch.Completed -= Match_Completed;
            SortFilteredMatches();
            Save(SelectedMatch);
            RelayCommand.FireCanExecuteChanged();
        }

        /// <summary>
        /// A tied or not-started current match is removed before the page navigates to the main
        /// menu. A completed match stays in the list.
        /// </summary>
        private void Back(object obj)
        {
            RemoveSelectedMatchIfNotCompleted();
            EventHub.Publish(new PageNavigationEventArgs(this,IcePageType.MainMenu));
        }

        /// <summary>
        /// Back is unavailable while a match is in progress or when there is no current match.
        /// </summary>
        private bool CanBack(object arg)
        {
            return SelectedMatch != null && (
                  SelectedMatch.State == MatchPlayState.Completed
                  || SelectedMatch.State == MatchPlayState.Tied
                  || SelectedMatch.State == MatchPlayState.NotStarted);
        }

        private bool CanPlayGame(object arg)
        {
            return SelectedMatch != null && SelectedMatch.State == MatchPlayState.NotStarted;
        }

        /// <summary>
        /// Stop is allowed both before the match starts and while it runs.
        /// </summary>
        private bool CanStopGame(object arg)
        {
            return SelectedMatch != null && (
                SelectedMatch.State == MatchPlayState.InProgress
                || SelectedMatch.State == MatchPlayState.NotStarted);
        }

        /// <summary>
        /// The timer starts together with the match, and its ticks keep re-ranking until StopGame
        /// or Match_Completed stops it.
        /// </summary>
        private void PlayGame(object obj)
        {
            _dispatcherTimer.Start();
            SelectedMatch.StartMatch();
        }

        private void RemoveSelectedMatchIfNotCompleted()
        {
            if (SelectedMatch.State != MatchPlayState.Completed)
            {
                FilteredMatches.RemoveOnUi(SelectedMatch);
            }
        }

        /// <summary>
        /// IsSaved makes saving happen once: a null match or one already saved is skipped.
        /// </summary>
        private void Save(BaseTargetMatchViewModel match)
        {
            if (match == null || match.IsSaved) return;
            _targetService.SaveMatch(match.GetTargetMatch());
            match.IsSaved = true;
        }

        /// <summary>
        /// Sorting and renumbering run together on the UI thread, so ranks always match the new
        /// order.
        /// </summary>
        private void SortFilteredMatches()
        {
            UiThread.Invoke(() => {
                FilteredMatches.BubbleSort();
                UpdateFilterMatchRanks();
            });
            
        }

        /// <summary>
        /// Ranks are 1-based list positions, so a list of three matches gets ranks 1, 2 and 3 in
        /// list order, even when scores are equal.
        /// </summary>
        private void UpdateFilterMatchRanks()
        {
            var i = 0;
            foreach (var avm in FilteredMatches)
            {
                avm.Rank = ++i;
            }
        }

        private void StopGame(object obj)
        {
            _dispatcherTimer.Stop();
            SelectedMatch.StopMatch();
            SortFilteredMatches();
        }

        /// <summary>
        /// Removes the current match and re-inserts it by CompareTo, so its position follows its
        /// live value, and then renumbers all ranks.
        /// </summary>
        private void _dispatcherTimer_Tick(object sender, EventArgs e)
        {
            FilteredMatches.Remove(SelectedMatch);
            FilteredMatches.InsertSorted(SelectedMatch,(x,y) => x.CompareTo(y));
            UpdateFilterMatchRanks();
        }
    }

}
