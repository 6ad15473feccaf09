/*
 * Tracks a hackers-versus-defenders match mode in which each target device is either hacked or
 * not. Check flips a target's state when a shooter hits it, raises TargetHacked or
 * TargetDeactivated, and refreshes the counts. A one-second dispatcher timer, started in the
 * constructor and stopped only by StopTimer, adds upload points while the match has started, as
 * long as at least half of the targets are hacked. Points are capped at half the match duration in
 * seconds, and the percent and status text shown are derived from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using TalroDor.Desktop.ViewModels.EventArguments;
using PelbeNo.Windows;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class ScoreHackerViewModel : BaseViewModel<ScoreHackerViewModel>
    {
        private readonly IList<MatchHostDeviceViewModel> _targets;
        private readonly MatchStandardPageViewModel _match;

        public event EventHandler<HackerEventArgs> TargetHacked;

        protected virtual void OnTargetHacked(MatchHostDeviceViewModel target, MatchHostDeviceViewModel shooter)
        {
            TargetHacked?.Invoke(this, new HackerEventArgs(this, target, shooter));
        }

        public event EventHandler<HackerEventArgs> TargetDeactivated;

        protected virtual void OnTargetDeactivated(MatchHostDeviceViewModel target, MatchHostDeviceViewModel shooter)
        {
            TargetDeactivated?.Invoke(this, new HackerEventArgs(this, target, shooter));
        }

        /// <summary>
        /// Created on the UI thread's dispatcher, so ticks run where the bound properties can be
        /// set.
        /// </summary>
        private readonly DispatcherTimer _uiUpdateTimer = new DispatcherTimer(DispatcherPriority.Normal, UiThread.Dispatcher)
        {
            Interval = TimeSpan.FromMilliseconds(1000)
        };

        public ScoreHackerViewModel(IList<MatchHostDeviceViewModel> targets, MatchStandardPageViewModel match,
            double matchDurationSeconds, MatchTeamViewModel hackers, MatchTeamViewModel defenders, bool hackersOnLeft)
        {
            _targets = targets;
            _match = match;
            // For example, a 600-second match gives a cap of 300 points, and at one point per tick
            // that takes about 300 seconds of upload.
            MaxUploadPoints = matchDurationSeconds / 2;
            Hackers = hackers;
            Defenders = defenders;
            AreHackersOnLeft = hackersOnLeft;
            // Left and right only pick which team is drawn on which side, while Hackers and
            // Defenders keep their roles.
            LeftTeam = hackersOnLeft ? Hackers : Defenders;
            RightTeam = hackersOnLeft ? Defenders : Hackers;

            _uiUpdateTimer.Tick += UiUpdateTimerTick;
            _uiUpdateTimer.Start();

            NotifyChanges();
        }

        public MatchTeamViewModel Defenders
        {
            get => GetValue(c => c.Defenders);
            set => SetValue(c => c.Defenders, value);
        }

        public MatchTeamViewModel Hackers
        {
            get => GetValue(c => c.Hackers);
            set => SetValue(c => c.Hackers, value);
        }

        public MatchTeamViewModel LeftTeam
        {
            get => GetValue(c => c.LeftTeam);
            set => SetValue(c => c.LeftTeam, value);
        }

        public MatchTeamViewModel RightTeam
        {
            get => GetValue(c => c.RightTeam);
            set => SetValue(c => c.RightTeam, value);
        }

        public double CurrentUploadPoints
        {
            get => GetValue(c => c.CurrentUploadPoints);
            set => SetValue(c => c.CurrentUploadPoints, value);
        }

        public double MaxUploadPoints
        {
            get => GetValue(c => c.MaxUploadPoints);
            set => SetValue(c => c.MaxUploadPoints, value);
        }

        public string UploadStateDisplay
        {
            get => GetValue(c => c.UploadStateDisplay);
            set => SetValue(c => c.UploadStateDisplay, value);
        }

        public double CurrentUploadPercent
        {
            get => GetValue(c => c.CurrentUploadPercent);
            set => SetValue(c => c.CurrentUploadPercent, value);
        }

        public bool AreHackersOnLeft
        {
            get => GetValue(c => c.AreHackersOnLeft);
            set => SetValue(c => c.AreHackersOnLeft, value);
        }

        public string CurrentUploadPercentDisplay => CurrentUploadPercent.ToString("P");

        /// <summary>
        /// The hacked count divided by half the target count. With 6 targets, 2 hacked gives about
        /// 0.67, 3 gives 1 and 4 gives about 1.33.
        /// </summary>
        public double UploadProgressPerTick => HackedTargetCount / (_targets.Count / 2d);
        
        private void UiUpdateTimerTick(object sender, EventArgs eventArgs)
        {
            if (_match.Started.HasValue)
            {
                var uploadValue = UploadProgressPerTick;
                // Values below 1 add nothing, so points only grow once at least half the targets
                // are hacked, and then grow faster as more are hacked. With 4 of 6 hacked, each
                // tick adds about 1.33.
                CurrentUploadPoints += uploadValue >= 1 ? uploadValue : 0;
                // Clamped to the range 0 through MaxUploadPoints, so the percent stays between 0
                // and 1 before formatting.
                CurrentUploadPoints = Math.Min(Math.Max(0, CurrentUploadPoints), MaxUploadPoints);
                CurrentUploadPercent = (CurrentUploadPoints / MaxUploadPoints);
                // CurrentUploadPercentDisplay has no setter, so its change is raised here by hand.
                OnPropertyChanged(x => x.CurrentUploadPercentDisplay);
            }
        }
        private IEnumerable<MatchHostDeviceViewModel> HackedTargets => _targets.Where(x => x.IsHacked);
        private IEnumerable<MatchHostDeviceViewModel> DeactivatedTargets => _targets.Where(x => !x.IsHacked);

        public int HackedTargetCount => HackedTargets.Count();
        public int DeactivatedTargetCount => DeactivatedTargets.Count();

        /// <summary>
        /// Returns true if player belongs to the hacking team when hackingTeam is true, otherwise to the defending team
        /// </summary>
        public bool Contains(bool hackingTeam, MatchHostDeviceViewModel player)
        {
            return hackingTeam ? Hackers.Contains(player) : Defenders.Contains(player);
        }

        public bool Check(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel target)
        {
            // Any hit toggles the target, so a second hit on a hacked target deactivates it. The
            // shooter is only passed on in the event.
            if (target.IsHacked)
            {
                target.IsHacked = false;
                OnTargetDeactivated(target, shooter);

            }
            else
            {
                target.IsHacked = true;
                OnTargetHacked(target, shooter);
            }

            NotifyChanges();

            // Always true as written.
            return true;
        }

        public void StopTimer()
        {
            _uiUpdateTimer.Stop();
        }

        private void NotifyChanges()
        {
            OnPropertyChanged(c => c.HackedTargetCount);
            OnPropertyChanged(c => c.DeactivatedTargetCount);
            // Matches the tick rule: hacked >= deactivated holds exactly when at least half the
            // targets are hacked, which is also when a tick adds points.
            UploadStateDisplay = HackedTargetCount >= DeactivatedTargetCount ? "UPLOADING" : "NOT UPLOADING";
        }
    }
}
