/*
 * Tracks one platoon's score and round in a capture game. Check is called for each tube capture:
 * it marks the shooter, adds a point and recomputes the capture counts. Once every team member has
 * captured, it ends the round with a bonus. When about two thirds have captured, it notifies the
 * show service and starts a 30-second countdown whose expiry also advances the round. Advancing a
 * round clears every member's capture flag and raises RoundAdvanced, while captures that do not
 * end the round raise CapturedTube.
 */
using System;
using System.Windows.Threading;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Shows;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;


namespace TalroDor.Desktop.ViewModels
{

    public class ScorePlatoonViewModel : BaseViewModel<ScorePlatoonViewModel>
    {
        public event EventHandler<PlatoonEventArgs> CapturedTube;
        public event EventHandler<PlatoonEventArgs> RoundAdvanced;

        public ScorePlatoonViewModel(MatchTeamViewModel matchTeamViewModel)
        {
            MatchTeamViewModel = matchTeamViewModel;
            _dispatcherTimer.Tick += _dispatcherTimer_Tick;
            Round = 1;
        }

        public int CountPlayersCapturedATube
        {
            get => GetValue(c => c.CountPlayersCapturedATube);
            set => SetValue(c => c.CountPlayersCapturedATube, value);
        }

        public bool HaveAllPlayersCapturedATube
        {
            get => GetValue(c => c.HaveAllPlayersCapturedATube);
            set => SetValue(c => c.HaveAllPlayersCapturedATube, value);
        }

        public MatchTeamViewModel MatchTeamViewModel { get; }

        public int Points
        {
            get => GetValue(c => c.Points);
            set => SetValue(c => c.Points, value);
        }

        public int Round
        {
            get => GetValue(c => c.Round);
            set => SetValue(c => c.Round, value);
        }

        public bool ShouldStartCountdown
        {
            get => GetValue(c => c.ShouldStartCountdown);
            set => SetValue(c => c.ShouldStartCountdown, value);
        }

        public TimeSpan TimeRemaining
        {
            get => GetValue(c => c.TimeRemaining);
            set => SetValue(c => c.TimeRemaining, value);
        }

        private const int SecondsToAutomaticallyIncrementRound = 30;
        
        public static readonly int BonusScore = 5;
        private readonly IShowEventService _showEventService= Container.GetObject<IShowEventService>();
        /// <summary>
        /// Ticks every 10 ms on the UI dispatcher, so the Tick handler and the property updates it
        /// makes run on the UI thread.
        /// </summary>
        private readonly DispatcherTimer _dispatcherTimer = new DispatcherTimer(priority: DispatcherPriority.Normal, dispatcher: UiThread.Dispatcher) { Interval = TimeSpan.FromMilliseconds(10) };
        private static readonly decimal MinimalTeamFactorForAutomaticallyIncrementRound = 0.6666666666666666666666666667m;
        /// <summary>
        /// Despite its name, holds the countdown deadline (start time plus 30 seconds), not the
        /// start time.
        /// </summary>
        private DateTime _countDownStarted;

        /// <summary>
        /// Team size times two thirds, rounded to three decimals before the ceiling so decimal
        /// residue does not push a whole result up: 3 members gives 2.000 and so 2, 4 gives 2.667
        /// and so 3, and 6 gives 4.
        /// </summary>
        private int MinAmountToStartCountdown => (int)Math.Ceiling(Math.Round(this.MatchTeamViewModel.Count * MinimalTeamFactorForAutomaticallyIncrementRound, 3, MidpointRounding.AwayFromZero));

        public void Check(MatchHostDeviceViewModel shooter, MatchHostDeviceViewModel dominationBox)
        {
            // A null shooter, or one already flagged as having captured this round, is rejected
            // with ArgumentNullException.
            if (shooter == null || shooter.HasCapturedTube) throw new ArgumentNullException(nameof(shooter));
            shooter.HasCapturedTube = true;
            IncrementScore();
            // Counts are refreshed after the flag and the point are set, so the checks below see
            // this capture.
            NotifyChanges();
            if (HaveAllPlayersCapturedATube)
            {
                IncrementScore(BonusScore);
                IncrementRound();
            }
            else
            {
                // ShouldStartCountdown is false while the timer runs, so the show notification and
                // the timer start happen once per countdown.
                if (ShouldStartCountdown)
                {
                    _showEventService?.OnDominationHitTwoThirds(shooter, dominationBox);
                    StartTimer();
                }

                OnCapturedTube(dominationBox);
            }
        }

        public bool Contains(MatchHostDeviceViewModel matchHostDeviceViewModel) => MatchTeamViewModel.Contains(matchHostDeviceViewModel);

        public void StopTimer()
        {
            _dispatcherTimer.Stop();
            ShouldStartCountdown = false;
        }

        protected virtual void OnCapturedTube(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            CapturedTube?.Invoke(this, new PlatoonEventArgs(this, matchHostDeviceViewModel));
        }

        protected virtual void OnRoundAdvanced()
        {
            RoundAdvanced?.Invoke(this, new PlatoonEventArgs(this, null));
        }


        private void _dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Goes negative once the deadline passes; until then the handler only updates the
            // displayed remaining time.
            TimeRemaining = _countDownStarted - DateTime.Now;
            if (TimeRemaining.TotalSeconds >= 0.00) return;
            IncrementRound();
            NotifyChanges();
        }

        private void IncrementRound()
        {
            StopTimer();
            Round++;
            // Clears the capture flags on every team device so each player can capture again in
            // the new round; RoundAdvanced fires last, after the reset.
            MatchTeamViewModel.TeamHostDevices.ForEach(x => x.HasCapturedTube = false);
            CountPlayersCapturedATube = 0;
            OnRoundAdvanced();
        }

        private void IncrementScore(int value = 1)
        {
            Points += value;
        }

        private void NotifyChanges()
        {
            CountPlayersCapturedATube = MatchTeamViewModel.CountTeamCapturedTubes;
            ShouldStartCountdown = !_dispatcherTimer.IsEnabled && CountPlayersCapturedATube >= MinAmountToStartCountdown;
            HaveAllPlayersCapturedATube = CountPlayersCapturedATube == MatchTeamViewModel.Count;
        }

        private void StartTimer()
        {
            _countDownStarted = DateTime.Now.AddSeconds(SecondsToAutomaticallyIncrementRound);
            _dispatcherTimer.Start();
        }
    }
}
