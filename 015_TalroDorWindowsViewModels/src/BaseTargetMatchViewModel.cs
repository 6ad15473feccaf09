using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Timers;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Data.Interfaces;
using TalroDor.Common.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.RS485.Target.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>Represents a base class for talroDor target match types..</summary>
    public abstract class BaseTargetMatchViewModel :
        BaseViewModel<BaseTargetMatchViewModel>,
        ITargetMatch,
        IComparable,
        IComparable<BaseTargetMatchViewModel>
    {
        /// <summary>
        /// Represents a span of time that is 1/10th second.
        /// </summary>
        private const int OneTenthSecond = 100;
        
        /// <summary>
        /// Tracks the elapsed time during a match.
        /// </summary>
        private Stopwatch _matchTimer = null;

        /// <summary>
        /// A timer that fires every tenth of a second to force UI to update fire speed.
        /// </summary>
        private readonly System.Timers.Timer _fireSpeedSecondsChangedTimer;

        /// <summary>
        /// The last target hit.
        /// </summary>
        protected TargetViewModel LastHitTarget;

        /// <summary>
        /// Event hub used to receive hits from wireless targets.
        /// </summary>
        private readonly IEventHub _eventHub;

        #region Constructor

        /// <summary>
        /// Creates a new instance <see cref="BaseTargetMatchViewModel"/> instance
        /// from a <see cref="ITargetMatch"/> instance.
        /// </summary>
        /// <param name="targetMatch"><see cref="ITargetMatch"/> to get properties from.</param>
        protected BaseTargetMatchViewModel(ITargetMatch targetMatch) : this(Container.GetObject<IEventHub>())
        {
            // The copy constructor leaves the fire-speed timer null and Targets unset, so a match
            // built from a saved record must not be started; it only shows stored values.
            Id = targetMatch.Id;
            PlayerName = targetMatch.PlayerName;
            Level = targetMatch.Level;
            SpeedSeconds = targetMatch.SpeedSeconds;
            Created = targetMatch.Created;
            IsSaved = true;
            // Completed means Score freezes the first value CalculateScore returns, and CompareTo
            // ranks saved matches on that value.
            State = MatchPlayState.Completed;
        }

        /// <summary>Creates a new instance <see cref="BaseTargetMatchViewModel"/> instance.</summary>
        /// <param name="sessionId"><see cref="BaseTargetMatchViewModel" /> session id.</param>
        /// <param name="playerName"><see cref="PlayerName" /> value to set to.</param>
        /// <param name="level"><see cref="Level" /> value to set to.</param>
        /// <param name="targets"><see cref="Targets" /> value to set to.</param>
        protected BaseTargetMatchViewModel(short sessionId, string playerName, TargetMatchLevel level, IEnumerable<TargetViewModel> targets)
            : this(Container.GetObject<IEventHub>())
        {
            PlayerName = playerName;
            Level = level;
            Created = DateTime.Now;
            // Copying into new lists means later changes to the caller's sequence do not affect
            // this match.
            Targets = new List<TargetViewModel>(targets);
            TargetsWired = new List<TargetWiredViewModel>(Targets.OfType<TargetWiredViewModel>());
            TargetsWireless = new List<TargetWirelessViewModel>(Targets.OfType<TargetWirelessViewModel>());
            SessionId = sessionId;
            State = MatchPlayState.WaitingOnStart;

            // A System.Timers.Timer raises Elapsed on a thread-pool thread, so property-changed
            // notifications from it arrive off the UI thread.
            _fireSpeedSecondsChangedTimer = new System.Timers.Timer(OneTenthSecond);
            _fireSpeedSecondsChangedTimer.Elapsed += (o, e) => FireMatchPropertiesChanged();
        }

        /// <summary>Creates a new instance <see cref="BaseTargetMatchViewModel"/> instance.</summary>
        /// <param name="eventHub"></param>
        private BaseTargetMatchViewModel(IEventHub eventHub)
        {
            // Both public constructors chain here, so the event hub is resolved from the container
            // once per match, before any other field is set.
            _eventHub = eventHub;
        }
        #endregion

        #region State
        /// <summary>
        /// This event gets fired when a target has been marked as hit and we might miss it. This is only used to notify "hit" targets when ending a game.
        /// </summary>
        private readonly ManualResetEvent _monitorHits = new ManualResetEvent(false);

        /// <summary>
        /// This event gets fired as soon as the thread has marked a target in a thread safe manner.
        /// </summary>
        protected readonly AutoResetEvent TargetHit = new AutoResetEvent(false);

        #endregion

        #region GameProperties
        /// <summary>Gets or sets the name of the game.</summary>
        public abstract string GameName { get; }

        /// <summary>Gets or the recap of the match.</summary>
        public abstract string Recap { get; }

        /// <summary>Gets the <see cref="TargetGameMode"/> of this match.</summary>
        public abstract TargetGameMode GameMode { get; }

        /// <summary>Gets or sets the rank of the match.</summary>
        public int Rank
        {
            get { return GetValue(c => c.Rank); }
            set { SetValue(c => c.Rank, value); }
        }

        /// <summary>Gets or sets the name of who is playing this match.</summary>
        public string PlayerName 
        {
            get { return GetValue(c => c.PlayerName); }
            set { SetValue(c => c.PlayerName, value); }
        }

        /// <summary>Gets or sets the level of this match.</summary>
        public TargetMatchLevel Level 
        {
            get { return GetValue(c => c.Level); }
            set
            {
                // Raising a change for LevelNumber as well keeps bindings in step, since
                // LevelNumber has no storage of its own.
                SetValue(c => c.Level, value, 
                    c => c.LevelNumber);
            }
        }
        
        /// <summary>Gets the level number of this match.</summary>
        public int LevelNumber
        {
            get { return (int) Level; }
        }

        /// <summary>Gets or sets how fast it took to complete the match for all targets.</summary>
        public double SpeedSeconds
        {
            // While the stopwatch runs, the live elapsed time takes precedence over any stored
            // value, so setting SpeedSeconds mid-match has no visible effect until the timer
            // stops.
            get
            {
                // If the match has not completed, then the matchTimer has not stopped, so it's elapsed time is
                // the current match speed.
                if (_matchTimer != null) 
                    return _matchTimer.Elapsed.TotalSeconds;
                
                // Otherwise, the match has stopped, so return the recorded value.
                return GetValue(c => c.SpeedSeconds);
            }
            set
            {
                SetValue(c => c.SpeedSeconds, value, 
                    c => c.SpeedSecondsDisplay);
            }
        }

        /// <summary>Gets how fast it took to complete the match for all targets in seconds.</summary>
        public string SpeedSecondsDisplay
        {
            get { return string.Format(DisplayResources.XSeconds, SpeedSeconds); }
        }

        /// <summary>Gets the score of the match.</summary>
        public double Score
        {
            // The first read after completion fixes the score; later changes to hits or time no
            // longer change it. Before completion, every read recalculates.
            get
            {
                // The match has completed and the score has not been saved, so save it.
                if (State == MatchPlayState.Completed && !_finalScore.HasValue)
                    _finalScore = CalculateScore();

                // If we have the final score, then return it, otherwise return a new calculated score.
                return (_finalScore) ?? CalculateScore();
            }
        }

        /// <summary>Gets the score of the match as a "nice" format.</summary>
        public string ScoreDisplay
        {
            // The ",0.00" format adds group separators and two decimals, so 12345.6 shows as
            // "12,345.60" in an en-US culture.
            get { return Score.ToString(",0.00"); }
        }
        #endregion

        #region Match

        /// <summary>The match's id: the stored one, or a new one for a match played here.</summary>
        public Guid Id { get; private set; } = Guid.NewGuid();

        /// <summary>Gets or sets when the match was created on.</summary>
        public DateTime Created
        {
            get { return GetValue(c => c.Created); }
            set { SetValue(c => c.Created, value); }
        }

        /// <summary>Gets or sets the current state of the match.</summary>
        public MatchPlayState State
        {
            get { return GetValue(c => c.State); }
            set { SetValue(c => c.State, value); }
        }

        /// <summary>Gets the targets that are involved in this match.</summary>
        public List<TargetViewModel> Targets
        {
            get { return GetValue(c => c.Targets); }
            set { SetValue(c => c.Targets, value); }
        }

        /// <summary>Gets the wired targets that are in this match.</summary>
        public List<TargetWiredViewModel> TargetsWired
        {
            get { return GetValue(c => c.TargetsWired); }
            set { SetValue(c => c.TargetsWired, value); }
        }

        /// <summary>Gets the wireless targets that are in this match.</summary>
        public List<TargetWirelessViewModel> TargetsWireless
        {
            get { return GetValue(c => c.TargetsWireless); }
            set { SetValue(c => c.TargetsWireless, value); }
        }

        /// <summary>Calculates a score for the match.</summary>
        /// <returns>A score.</returns>
        protected abstract double CalculateScore();

        /// <summary>Gets the score field for the match.</summary>
        private double? _finalScore = null;

        /// <summary>Gets a multiplier for active and death against the level.</summary>
        protected double LevelBonus { get { return ((int) Level * .25) + .75; } }
        #endregion

        /// <summary>Indicates that the match has been saved and nothing needs to be saved.</summary>
        public bool IsSaved
        {
            get { return GetValue(c => c.IsSaved); }
            set { SetValue(c => c.IsSaved, value); }
        }

        /// <summary>Gets the session id used to communicate with Targets.</summary>
        public short SessionId
        {
            get { return GetValue(c => c.SessionId); }
            set { SetValue(c => c.SessionId, value); }
        }

        #region ITargetHit

        /// <summary>Subscribes to or unsubscribes from <see cref="ClientEventHit" /> messages.</summary>
        /// <param name="subscribe">True to subscribe, false to unsubscribe.</param>
        private void ChangeEventHubSubscription(bool subscribe)
        {
            _eventHub.ChangeSubscription<ClientEventHit>(OnClientEventHit, subscribe);
        }

        /// <summary>Handles when a <see cref="ClientEventHit" /> has been received.</summary>
        /// <param name="message"><see cref="ClientEventHit" /> received from hail.</param>
        private void OnClientEventHit(ClientEventHit message)
        {
            // Hits from addresses that are not among this match's wireless targets are ignored.
            var target = FindTarget(message);
            if (target == null || !target.MonitorHitState)
                return;

            // The shooter id is formatted as eight uppercase hex digits, so 255 becomes
            // "000000FF".
            target.MarkHit(message.ShotById.ToString("X8"));
        }

        /// <summary>Finds the first target given by the <see cref="ClientEventHit" />.</summary>
        /// <param name="message"><see cref="ClientEventHit" /> received from hail.</param>
        /// <returns>The first target that matches the given <see cref="ClientEventHit" />.</returns>
        private TargetWirelessViewModel FindTarget(ClientEventHit message)
        {
            // Only the first target with a matching address gets the hit if addresses repeat.
            return TargetsWireless.FirstOrDefault(x => x.Address == message.SourceAddress);
        }
        #endregion

        #region Methods

        /// <summary>Runs the match.</summary>
        public abstract void RunMatch();

        /// <summary>Runs the period before the match starts.</summary>
        public void StartMatch()
        {
            // Verify state.
            if (State != MatchPlayState.WaitingOnStart)
                return;

            // State is good, let's start the match.
            State = MatchPlayState.Running;

            // The hit monitor starts before RunMatch so the event-hub subscription is in place by
            // the time the match opens monitoring.
            var matchMonitorHits = new Thread(MonitorForHits) { IsBackground = true };
            matchMonitorHits.Start();

            var matchThread = new Thread(RunMatch) {IsBackground = true};
            matchThread.Start();
        }

        /// <summary>Stops the match.</summary>
        public void StopMatch()
        {
            // Stop the match timer.
            StopMatchTimer();

            // Stop and clear the match monitor hit thread.
            StopMonitorHits();

            // Stop the match.
            State = MatchPlayState.Completed;
            // Raised after State becomes Completed, so bound Score reads here fix the final score.
            FireMatchPropertiesChanged();

            // Play ending for match.
            ShowEnding();
        }

        /// <summary>Notifies the observers that all match properties have been changed.</summary>
        private void FireMatchPropertiesChanged()
        {
            OnPropertyChanged(c => c.SpeedSeconds);
            OnPropertyChanged(c => c.SpeedSecondsDisplay);
            OnPropertyChanged(c => c.Score);
            OnPropertyChanged(c => c.ScoreDisplay);
        }

        /// <summary>Starts the match timer.</summary>
        protected void StartMatchTimer()
        {
            // A second call while the stopwatch runs keeps the original start time.
            if (_matchTimer != null)
                return;

            _matchTimer = Stopwatch.StartNew();
            
            // Elapsed fires every 100 ms and raises the speed and score notifications so the
            // display ticks during play.
            if (!_fireSpeedSecondsChangedTimer.Enabled)
                _fireSpeedSecondsChangedTimer.Start();
        }

        /// <summary>Stops the match timer.</summary>
        private void StopMatchTimer()
        {
            if (_matchTimer != null)
            {
                _matchTimer.Stop();
                // The elapsed time is stored before the stopwatch is cleared; the SpeedSeconds
                // getter falls back to the stored value only once _matchTimer is null.
                SpeedSeconds = _matchTimer.Elapsed.TotalSeconds;
                _matchTimer = null;
            }

            if (_fireSpeedSecondsChangedTimer.Enabled)
                _fireSpeedSecondsChangedTimer.Stop();
        }

        /// <summary>Play targets at match ending.</summary>
        protected virtual void ShowEnding()
        {
            // Wired targets show WinOrLose and wireless targets show Win. The second group of
            // arguments returns each target to lights off with IR on.
            foreach (var target in Targets.OfType<TargetWiredViewModel>())
                target.UpdateState(IRState.On, LEDMode.WinOrLose, 4, SpeakerMode.End, 2, 
                                   IRState.On, LEDMode.Off, 0, SpeakerMode.Off, 0, uint.MaxValue);

            foreach (var target in Targets.OfType<TargetWirelessViewModel>())
                target.UpdateState(IRState.On, LEDMode.Win, 4, SpeakerMode.End, 2, 
                                   IRState.On, LEDMode.Off, 0, SpeakerMode.Off, 0, uint.MaxValue);
        }

        /// <summary>Starts monitoring for hits off of the targets.</summary>
        protected void StartMonitorHits()
        {
            // Stale hits are cleared before the gate opens so a hit from before this phase is not
            // reported.
            Targets.ForEach(x => x.ClearHit());
            // TargetHit is reset before the gate opens so a signal left from an earlier hit does
            // not end the next wait early.
            TargetHit.Reset();
            // Opening the gate lets MonitorForHits start checking targets.
            _monitorHits.Set();
        }

        /// <summary>Stops monitoring hits.</summary>
        protected void StopMonitorHits()
        {
            // The monitor thread blocks at its next WaitOne until StartMonitorHits runs again.
            _monitorHits.Reset();
        }

        /// <summary>Monitors for hits on the targets while the match is running.</summary>
        private void MonitorForHits()
        {
            ChangeEventHubSubscription(true);

            // The loop ends only when State is Completed. The exit check runs after a full pass,
            // so a closed gate can keep the thread blocked.
            while (State != MatchPlayState.Completed)
            {
                foreach (var t in Targets)
                {
                    // The gate is checked before every target, so closing it pauses the pass part
                    // way through.
                    _monitorHits.WaitOne();
                    if (!t.MonitorHitState)
                        continue;
                    
                    if (t.IsHit())
                    {
                        // The target has been marked as hit, so let the main thread know about it.
                        _monitorHits.Reset();
                        // LastHitTarget is written before TargetHit is set, so the waiting thread
                        // reads the target that signalled.
                        LastHitTarget = t;
                        // Resetting the gate first means one hit is reported at a time until
                        // monitoring is restarted.
                        TargetHit.Set();
                    }
                }
                
                // Sleep the thread if there are wired targets depending on the number of active wired targets.
                // This is just to not overload the comm port.
                if (TargetsWired.Any())
                    Thread.Sleep(75 / Math.Max(TargetsWired.Count(c => c.MonitorHitState), 1));
            }
            // Unsubscribing stops the event hub from marking hits on a finished match.
            ChangeEventHubSubscription(false);
        }
        #endregion

        #region CompareTo

        /// <summary>Gets a random number generator for this match.</summary>
        protected static readonly Random MatchRandomizer = new Random();

        /// <summary>Compares this instance's score with the target's score.</summary>
        /// <param name="other">Other target to compare with.</param>
        /// <returns><see cref="int" /> value.</returns>
        public virtual int CompareTo(BaseTargetMatchViewModel other)
        {
            // Compare by score.
            if (Score > other.Score)
                return -1;

            // Higher score ranks first, so sorting gives a best-first order.
            if (Score < other.Score)
                return 1;
            
            // Compare by level.
            if (Level > other.Level)
                return -1;

            // On equal scores, the higher level ranks first.
            if (Level < other.Level)
                return 1;

            // Compare by speed.
            if (SpeedSeconds < other.SpeedSeconds)
                return -1;

            // On equal score and level, less time ranks first.
            if (SpeedSeconds > other.SpeedSeconds)
                return 1;
            
            // Compare by created.
            if (Created < other.Created)
                return -1;
            // The earlier created match wins the final tie.
            if (Created > other.Created)
                return 1;

            // Equal on every key returns 0.
            return 0;
        }

        /// <summary>Compares this instance's score with the target's score.</summary>
        /// <param name="obj">Other target to compare with.</param>
        /// <returns><see cref="int" /> value.</returns>
        public int CompareTo(object obj)
        {
            var other = obj as BaseTargetMatchViewModel;
            // Objects that are not matches compare as equal rather than throwing.
            return (other != null) ? CompareTo(other) : 0;
        }
        #endregion

        #region Factory

        /// <summary>Builds a <see cref="BaseTargetMatchViewModel" /> instance from the given <see cref="ITargetMatch" />.</summary>
        /// <param name="match">Match containing needed properties.</param>
        /// <returns><see cref="BaseTargetMatchViewModel" /> instance.</returns>
        public static BaseTargetMatchViewModel Create(ITargetMatch match)
        {
            // Checks run in this order, so a match implementing several interfaces takes the first
            // matching type.
            var shootingGallery = match as ITargetMatchShootingGallery;
            if (shootingGallery != null)
                return new TargetShootingGalleryMatchViewModel(shootingGallery);

            var simonSays = match as ITargetMatchSimonSays;
            if (simonSays != null)
                return new TargetSimonSaysMatchViewModel(simonSays);

            var tacticalAssault = match as ITargetMatchTacticalAssault;
            if (tacticalAssault != null)
                return new TargetTacticalAssaultMatchViewModel(tacticalAssault);

            var tacticalCourse = match as ITargetMatchTacticalCourse;
            if (tacticalCourse != null)
                return new TargetTacticalCourseMatchViewModel(tacticalCourse);

            // Unrecognised match types give null, and callers must handle it.
            return null;
        }
        #endregion
    }
}
