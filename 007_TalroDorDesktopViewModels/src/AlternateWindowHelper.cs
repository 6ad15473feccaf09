/*
 * Tracks the open alternate windows in one lazily created, process-wide instance and picks what
 * each window shows. Register must hand over the application view model before Add, Remove or
 * UpdateAlternateWindows, because choosing content and publishing events both read it. Add numbers
 * the window, picks its content, stores the window, asks that content for data and publishes an
 * AlternateWindowChangedEventArgs on the event hub. Remove drops a window, renumbers the rest from
 * 1 and publishes again. Every static member goes through Instance, so they all share the one
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Desktop.ViewModels.Mobile.Data;

namespace TalroDor.Desktop.ViewModels
{
    public sealed class AlternateWindowHelper
    {
        /// <summary>
        /// Lock for the second, locked check in Instance, so two threads racing on first access
        /// still create only one helper.
        /// </summary>
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Read without the lock on the fast path in Instance; volatile keeps that read from using
        /// a cached value.
        /// </summary>
        private static volatile AlternateWindowHelper _instance;
        /// <summary>
        /// Set only by Register. GetContentDataContext and OnAlternateWindowChanged dereference it,
        /// so it must be set before any window is added or removed.
        /// </summary>
        private IceApplicationViewModel _iceApplicationViewModel;
        /// <summary>
        /// Kept in opening order; each window's AlternateViewNumber is its 1-based position in this
        /// list.
        /// </summary>
        private readonly List<AlternateWindowViewModel> _alternateWindowViewModels = new List<AlternateWindowViewModel>();
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();

        /// <summary>
        /// Private, so the only instance is the one Instance creates.
        /// </summary>
        private AlternateWindowHelper()
        {

        }

        public static AlternateWindowHelper Instance
        {
            get
            {
                if (_instance != null)
                {
                    return _instance;
                }

                lock (SyncRoot)
                {
                    if (_instance == null)
                    {
                        _instance = new AlternateWindowHelper();
                    }
                }
                return _instance;
            }
        }

        public static IEnumerable<AlternateWindowViewModel> AlternateWindowViewModels => Instance._alternateWindowViewModels;
        /// <summary>
        /// Yields only the windows whose current content is an
        /// EquipmentAssignmentAlternateWindowViewModel, and is re-evaluated on each enumeration.
        /// </summary>
        public static IEnumerable<EquipmentAssignmentAlternateWindowViewModel> EquipmentAssignmentAlternateWindowViewModels => AlternateWindowViewModels.Select(alternateWindowViewModel => alternateWindowViewModel.ContentDataContext).OfType<EquipmentAssignmentAlternateWindowViewModel>();
        public static bool HasOpenAlternateWindows => AlternateWindowViewModels.Any();
        public static int OpenAlternateWindowCount => AlternateWindowViewModels.Count();

        public static AlternateWindowViewModel Add(IApplicationWindow applicationWindow)
        {
            // The new window is numbered one past the current count, so with two windows open it
            // gets 3. This matches the numbering that Remove restores.
            var alternateWindowViewModel = new AlternateWindowViewModel(Instance._iceApplicationViewModel, applicationWindow) {AlternateViewNumber = Instance._alternateWindowViewModels.Count + 1};
            // Content is assigned before SendDataRequest is called on it below.
            alternateWindowViewModel.ContentDataContext = Instance.GetContentDataContext(alternateWindowViewModel);
            Instance._alternateWindowViewModels.Add(alternateWindowViewModel);
            alternateWindowViewModel.ContentDataContext.SendDataRequest();
            // Publishes with isAdded true; Remove publishes the same event with the default false.
            Instance.OnAlternateWindowChanged(isAdded: true);
            return alternateWindowViewModel;
        }

        public static void CloseAllWindows()
        {
            // Always closes the first window and checks again. The loop ends only once each Close
            // takes its window out of the list, as Remove does.
            while (HasOpenAlternateWindows)
            {
                AlternateWindowViewModels.First().Close();
            }
        }

        public static Size GetSmallestAlternateWindowSize()
        {
            // Picks the narrowest window by width and returns that window's whole size, so the
            // height comes from the same window. For example, 800x900 and 1024x600 give 800x900.
            // With no windows it returns an empty Size.
            return HasOpenAlternateWindows ? AlternateWindowViewModels.OrderBy(x => x.ApplicationWindowSize.Width).First().ApplicationWindowSize : new Size();
        }

        /// <summary>
        /// Can be called again to swap the application view model; open windows keep their content
        /// until UpdateAlternateWindows runs.
        /// </summary>
        public static void Register(IceApplicationViewModel iceApplicationViewModel)
        {
            Instance._iceApplicationViewModel = iceApplicationViewModel;
        }

        public static void Remove(AlternateWindowViewModel alternateWindowViewModel)
        {
            // A window that is not in the list leaves the list unchanged, but the renumbering and
            // the event still run.
            Instance._alternateWindowViewModels.Remove(alternateWindowViewModel);
            // Renumbers the remaining windows 1..n in list order, so removing window 2 of 3 turns
            // the old 3 into 2.
            var alternateViewNumber = 1;
            foreach (var vm in AlternateWindowViewModels)
                vm.AlternateViewNumber = alternateViewNumber++;
            Instance.OnAlternateWindowChanged();
        }

        /// <summary>
        /// Reached through Instance. It reassigns each window's content by the same rules as Add,
        /// but it neither calls SendDataRequest nor publishes an event.
        /// </summary>
        public void UpdateAlternateWindows()
        {
            foreach (var alternateWindowViewModel in _alternateWindowViewModels)
            {
                alternateWindowViewModel.ContentDataContext = GetContentDataContext(alternateWindowViewModel);
            }
        }

        /// <summary>
        /// Checks the application state in a fixed order and returns the first hit. The order is
        /// automated play with a loaded match and connected mobile devices, then an active match on
        /// the play page, then a running battle quest game, then the equipment assignment page,
        /// then any other play page, then a standard match page, and otherwise a default view.
        /// </summary>
        private IIcePageViewModel GetContentDataContext(AlternateWindowViewModel viewModel)
        {
            //AutomatedPlayBoardRendering uses soft bindings so never has to revert back UI to standard. We have to handle what to show in this state.
            if (_iceApplicationViewModel.AutomatedPlayPage?.LoadedMatch != null
                && _iceApplicationViewModel.AutomatedPlayPage.LoadedMatch.IsMatchActiveOrCompleteOrLoaded
                && _iceApplicationViewModel.AutomatedPlayPage.MobileDevicesConnected.Any())
            {
                // While a video plays and the match is not yet active, the window shows a new
                // video page instead of the match.
                if (_iceApplicationViewModel.AutomatedPlayPage.IsPlayingVideo && !_iceApplicationViewModel.AutomatedPlayPage.LoadedMatch.IsMatchActive)
                {
                    return new VideoPageViewModel();
                }

                //Return the match as soon as the loaded match is prepared.
                return _iceApplicationViewModel.AutomatedPlayPage.LoadedMatch
                    .MatchStandardPageViewModel;
            }

            if (_iceApplicationViewModel.PlayPage.LoadedMatch != null && _iceApplicationViewModel.PlayPage.LoadedMatch.IsMatchActive)
            {
                // Targets missions show the target score page; every other category shows the
                // standard match page.
                if (_iceApplicationViewModel.PlayPage.LoadedMatch.SelectedMission.Category == GameModeCategory.Targets)
                    return this._iceApplicationViewModel.PlayPage.LoadedMatch.TargetScorePageViewModel;
                return _iceApplicationViewModel.PlayPage.LoadedMatch.MatchStandardPageViewModel;
            }

            if (this._iceApplicationViewModel.BattleQuestPlayPage?.ActiveGameLoader != null)
            {
                return this._iceApplicationViewModel.BattleQuestPlayPage.ActiveGameLoader.Match;
            }

            if (_iceApplicationViewModel.CurrentPageViewModel is EquipmentAssignmentPageViewModel equipmentAssignmentPageViewModel)
            {
                // With no selected session, the window falls back to unranked and
                // SessionMode.Participation.
                return new EquipmentAssignmentAlternateWindowViewModel(equipmentAssignmentPageViewModel.SelectedSession?.IsRankedSession ?? false, equipmentAssignmentPageViewModel.SelectedSession?.SessionMode ?? SessionMode.Participation);
            }

            if (_iceApplicationViewModel.CurrentPageViewModel is IPlayPage playPageViewModel)
            {
                if (playPageViewModel.IsPlayingVideo)
                {
                    return new VideoPageViewModel();
                }

                if (playPageViewModel.LoadedMatch != null)
                {
                    // EndGame matches show the default view instead of match content.
                    if (playPageViewModel.LoadedMatch.SelectedGamePlay.Category == GameModeCategory.EndGame)
                        return new DefaultAlternateWindowViewModel();

                    if (playPageViewModel.LoadedMatch?.SelectedMission.Category == GameModeCategory.Targets)
                    {
                        return playPageViewModel.LoadedMatch.TargetScorePageViewModel;
                    }

                    // When rules are hidden or the match is running, the standard page is zoomed
                    // to fit this window's size before it is returned.
                    if (!playPageViewModel.LoadedMatch.ShowRules || playPageViewModel.LoadedMatch.IsMatchActive)
                    {
                        playPageViewModel.LoadedMatch.MatchStandardPageViewModel.AdjustZoomFromAlternateWindow(viewModel.ApplicationWindowSize);
                        return playPageViewModel.LoadedMatch.MatchStandardPageViewModel;
                    }

                    // While rules are shown for a match that is not active, the last completed
                    // match is shown if there is one; otherwise the loaded match itself is shown.
                    if (playPageViewModel.LastCompletedMatch != null)
                        return playPageViewModel.LastCompletedMatch;

                    return playPageViewModel.LoadedMatch;
                }
            }

            if (_iceApplicationViewModel.CurrentPageViewModel is MatchStandardPageViewModel standardPageViewModel)
            {
                return standardPageViewModel;
            }

            return new DefaultAlternateWindowViewModel();
        }

        private void OnAlternateWindowChanged(bool isAdded = false)
        {
            // The event carries the helper, the page that is current at that moment, and whether a
            // window was added.
            var alternateWindowChangedEventArgs = new AlternateWindowChangedEventArgs(this, this._iceApplicationViewModel.CurrentPageViewModel, isAdded);
            _eventHub.Publish(alternateWindowChangedEventArgs);
        }

        public static void CloseAllButTwoWindows()
        {
            if(!HasOpenAlternateWindows)
                return;
            // Closes windows from the end until two remain, so with four open it closes window 4
            // and then window 3. Like CloseAllWindows, the loop relies on each Close removing its
            // window from the list.
            while (AlternateWindowViewModels.Count() > 2)
            {
                AlternateWindowViewModels.Last().Close();
            }
        }
    }
}
