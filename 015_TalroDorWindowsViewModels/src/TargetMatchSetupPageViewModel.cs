/*
 * Play is enabled only while no load is running and the team has its minimum number of devices,
 * and Stop only while a load is running. LoadMatch sets the loading flag, then runs the load
 * strategy on a thread-pool thread. When the load succeeds and Stop was not pressed meanwhile, it
 * builds a match of the configured game mode and level and hands it to the target score page. A
 * static counter numbers the sessions across every instance of the page. The flags are cleared and
 * the commands requeried whether the load succeeds, fails or throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Helpers;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.Windows.Commands;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// Setup page of the target matches. The targets on TargetTeam play; Play loads the game onto
    /// the wireless targets on a worker thread and hands the running match to the target score
    /// page, at the game mode and level the settings name. Stop while loading cancels the load.
    /// </summary>
    public class TargetMatchSetupPageViewModel : CombatPageViewModel<TargetMatchSetupPageViewModel>
    {
        /// <summary>
        /// Static, so one sequence of session ids runs across all setup pages; each load takes the
        /// next one.
        /// </summary>
        private static short _lastMatchSessionId;
        private readonly TargetScorePageViewModel _targetScorePageViewModel;

        public TargetMatchSetupPageViewModel(TargetScorePageViewModel targetScorePageViewModel)
            : base(DisplayResources.TargetMatches, DisplayResources.UnrankedGames, "BasicFeature")
        {
            _targetScorePageViewModel = targetScorePageViewModel;
            TargetTeam = new TargetTeamViewModel(DisplayResources.TargetMatches);

            // Play's own check runs against the same loading flag that LoadMatch sets.
            PlayCommand = new RelayCommand(_ => LoadMatch(), _ => !IsLoadingMatch && TargetTeam.HasMinimumDevices);
            // Stop only raises a flag; the worker reads it once, after the loader returns, and
            // then discards the load.
            StopCommand = new RelayCommand(_ => CancellationPending = true, _ => IsLoadingMatch);
        }

        public TargetTeamViewModel TargetTeam
        {
            get { return GetValue(c => c.TargetTeam); }
            private set { SetValue(c => c.TargetTeam, value); }
        }

        /// <summary>
        /// The targets a device update may reach.
        /// </summary>
        public IEnumerable<TargetViewModel> AllHostDevices => TargetTeam.Targets;

        public bool IsLoadingMatch
        {
            get { return GetValue(c => c.IsLoadingMatch); }
            private set { SetValue(c => c.IsLoadingMatch, value); }
        }

        public bool CancellationPending
        {
            get { return GetValue(c => c.CancellationPending); }
            set { SetValue(c => c.CancellationPending, value); }
        }

        public short MatchSessionId { get; private set; }

        private void LoadMatch()
        {
            // A direct second call starts no overlapping load, even if the command has not yet
            // been requeried.
            if (IsLoadingMatch)
                return;

            // The flag is set before the worker is queued, and a stale cancel from the last run is
            // cleared, so a Stop pressed now counts for this load only.
            IsLoadingMatch = true;
            CancellationPending = false;

            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    // The id wraps to 1 after short.MaxValue, so ids stay within 1..32767 and
                    // never reach 0 or a negative: from 0 the first id is 1, 32766 gives 32767,
                    // and 32767 % 32767 + 1 gives 1.
                    _lastMatchSessionId = (short)(_lastMatchSessionId % short.MaxValue + 1);
                    // This is set before the loader is built; CreateMatch reads it for the new
                    // match.
                    MatchSessionId = _lastMatchSessionId;

                    bool loaded;
                    using (var loader = StrategyBuilder.BuildForTargetMatchesLoad(new TargetMatchSetupPageViewModelContext(this)))
                    {
                        // A Stop that arrives while Execute runs makes a successful load count as
                        // not loaded, so no match is created; the loader is disposed before any
                        // match is built.
                        loaded = loader.Execute() && !CancellationPending;
                    }

                    if (loaded)
                    {
                        _targetScorePageViewModel.AddRunningMatch(CreateMatch());
                    }
                }
                catch (Exception)
                {
                    // A failed load leaves the page ready for another try.
                }
                finally
                {
                    // These run on the pool thread whatever the outcome, so a failed or cancelled
                    // load leaves Play usable again.
                    CancellationPending = false;
                    IsLoadingMatch = false;
                    // The command states are refreshed on the UI thread so that Play and Stop
                    // reflect the cleared flags.
                    UiThread.Invoke(RelayCommand.FireCanExecuteChanged);
                }
            });
        }

        /// <summary>
        /// The mode and level come from the stored system information at the time the load
        /// finishes, not when Play was pressed; the match gets a copy of the current target list.
        /// </summary>
        private BaseTargetMatchViewModel CreateMatch()
        {
            var systemInformation = SystemInformationService.GetSystemInformation();
            var level = (TargetMatchLevel)systemInformation.TargetMatchLevel;
            var targets = TargetTeam.Targets.ToList();

            switch ((TargetGameMode)systemInformation.TargetGameMode)
            {
                case TargetGameMode.TacticalCourse:
                    return new TargetTacticalCourseMatchViewModel(MatchSessionId, TargetTeam.Name, level, targets);
                case TargetGameMode.ShootingGallery:
                    return new TargetShootingGalleryMatchViewModel(MatchSessionId, TargetTeam.Name, level, targets);
                case TargetGameMode.SimonSays:
                    return new TargetSimonSaysMatchViewModel(MatchSessionId, TargetTeam.Name, level, targets);
                // Any stored game mode other than the three named above, including an unknown
                // number, gives a tactical assault match.
                default:
                    return new TargetTacticalAssaultMatchViewModel(MatchSessionId, TargetTeam.Name, level, targets);
            }
        }
    }
}
