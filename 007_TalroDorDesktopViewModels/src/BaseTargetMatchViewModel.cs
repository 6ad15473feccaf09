/*
 * Runs one target match and keeps its record, whether it was set up from the match setup screen or
 * loaded from a stored match, and ranks records against each other. StartMatch puts two
 * thread-pool jobs to work: the subclass's RunMatch, and MonitorForHits, which polls targets and
 * listens for wireless hit events. The two share HitTargetViewModels, the _monitorHits gate and
 * the TargetHit signal. Code opens the gate with StartMonitorHits, waits for TargetHit, and takes
 * hits with GetLastHitTarget. StopMatch ends play, plays the ending pattern on every target and
 * raises Completed. A 100 ms timer keeps SpeedSeconds current, and subclasses turn it into a score
 * through CalculateScore.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Timers;
using TalroDor.Common;
using TalroDor.Common.Enums;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Data.Interfaces;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.RS485.Target.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using Timer = System.Timers.Timer;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// Subclasses supply RunMatch, CalculateScore, Recap and GetTargetMatch, and the two Create
    /// factories choose which subclass to build.
    /// </summary>
    public abstract class BaseTargetMatchViewModel : BaseViewModel<BaseTargetMatchViewModel>, ITargetMatch, IComparable, IComparable<BaseTargetMatchViewModel>
    {
        protected static readonly Random MatchRandomizer = new Random();
        /// <summary>
        /// Static, so one lock is shared by every match instance; it serializes hit marking, queue
        /// filling and dequeueing.
        /// </summary>
        private static readonly Object LockObject = new Object();
        private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();
        /// <summary>
        /// Gate for the hit-polling loop, starting closed; it stays open until a pass finds a hit
        /// or StopMonitorHits closes it.
        /// </summary>
        private readonly ManualResetEvent _monitorHits = new ManualResetEvent(false);
        private readonly Timer _timer = new Timer(100);
        /// <summary>
        /// Auto-reset, so each Set releases one wait and then closes again.
        /// </summary>
        protected readonly AutoResetEvent TargetHit = new AutoResetEvent(false);
        private double? _finalScore;
        private DateTime _dateTime = DateTime.Now;
        /// <summary>
        /// Holds targets found hit, in the order they were found, until GetLastHitTarget dequeues
        /// them.
        /// </summary>
        protected ConcurrentQueue<TargetViewModel> HitTargetViewModels = new ConcurrentQueue<TargetViewModel>();

        /// <summary>
        /// Builds the view model for an already played match, so it starts saved and complete; it
        /// sets no Parent or target collection and does not hook the timer.
        /// </summary>
        protected BaseTargetMatchViewModel(ITargetMatch targetMatch, GameModeType gameModeType)
        {
            Id = targetMatch.Id;
            PlayerName = targetMatch.PlayerName;
            Level = targetMatch.Level;
            SpeedSeconds = targetMatch.SpeedSeconds;
            Created = targetMatch.Created;
            GameModeType = gameModeType;
            IsSaved = true;
            State = MatchPlayState.CompleteCorrect;
        }

        /// <summary>
        /// Builds a fresh match that is ready for StartMatch: new Id, NotStarted state, targets
        /// taken from the setup, and the timer wired to update SpeedSeconds.
        /// </summary>
        protected BaseTargetMatchViewModel(MatchSetupViewModel matchSetupViewModel)
        {
            Parent = matchSetupViewModel;
            Id = Guid.NewGuid();
            PlayerName = matchSetupViewModel.GetPlayerName();
            Level = matchSetupViewModel.GetTargetMatchLevel();
            Created = DateTime.Now;
            TargetViewModelCollection = new TargetViewModelCollection(matchSetupViewModel.GetTargets());
            SessionId = MatchSetupViewModel.MatchSessionId;
            State = MatchPlayState.NotStarted;
            GameModeType = matchSetupViewModel.SelectedMission.GameModeType;
            _timer.Elapsed += _timer_Elapsed;
        }

        public MatchSetupViewModel Parent
        {
            get
            {
                return GetValue<MatchSetupViewModel>(c => c.Parent);
            }
            set
            {
                SetValue(c => c.Parent, value);
            }
        }

        public DateTime Created
        {
            get
            {
                return GetValue<DateTime>(c => c.Created);
            }
            set
            {
                SetValue(c => c.Created, value);
            }
        }

        public GameModeType GameModeType
        {
            get
            {
                return GetValue<GameModeType>(c => c.GameModeType);
            }
            set
            {
                SetValue(c => c.GameModeType, value);
            }
        }

        public Guid Id
        {
            get
            {
                return GetValue<Guid>(c => c.Id);
            }
            set
            {
                SetValue(c => c.Id, value);
            }
        }

        public Boolean IsSaved
        {
            get
            {
                return GetValue<Boolean>(c => c.IsSaved);
            }
            set
            {
                SetValue(c => c.IsSaved, value);
            }
        }

        public Boolean IsSelected
        {
            get
            {
                return GetValue<Boolean>(c => c.IsSelected);
            }
            set
            {
                SetValue(c => c.IsSelected, value);
            }
        }

        public TargetMatchLevel Level
        {
            get
            {
                return GetValue<TargetMatchLevel>(c => c.Level);
            }
            set
            {
                // The extra expression also raises a change for LevelNumber, which is derived from
                // Level.
                SetValue(c => c.Level, value, c => c.LevelNumber);
            }
        }

        public Int32 LevelNumber => (int) Level;

        public String PlayerName
        {
            get
            {
                return GetValue<String>(c => c.PlayerName);
            }
            set
            {
                SetValue(c => c.PlayerName, value);
            }
        }

        public Int32 Rank
        {
            get
            {
                return GetValue<Int32>(c => c.Rank);
            }
            set
            {
                // Returns early when the rank is unchanged, so an equal value never reaches
                // SetValue.
                if (value == GetValue<Int32>(x => x.Rank))
                {
                    return;
                }

                SetValue(c => c.Rank, value);
            }
        }

        public Double Score
        {
            get
            {
                // Once the match is complete, the first read caches the score; before that, each
                // read calculates it again from the live SpeedSeconds and hits.
                if (State == MatchPlayState.CompleteCorrect && !_finalScore.HasValue)
                {
                    _finalScore = CalculateScore();
                }

                return _finalScore ?? CalculateScore();
            }
        }

        public Int16 SessionId
        {
            get
            {
                return GetValue<Int16>(c => c.SessionId);
            }
            set
            {
                SetValue(c => c.SessionId, value);
            }
        }

        public Double SpeedSeconds
        {
            get
            {
                return GetValue<Double>(c => c.SpeedSeconds);
            }
            set
            {
                // Also raises a change for Score, so a bound score display updates on each timer
                // tick.
                SetValue(c => c.SpeedSeconds, value, x => x.Score);
            }
        }

        public MatchPlayState State
        {
            get
            {
                return GetValue<MatchPlayState>(c => c.State);
            }
            set
            {
                SetValue(c => c.State, value);
                // Asks commands to check again whether they can run, since what they allow depends
                // on the match state.
                RelayCommand.FireCanExecuteChanged();
            }
        }

        public TargetViewModelCollection TargetViewModelCollection
        {
            get
            {
                return GetValue<TargetViewModelCollection>(c => c.TargetViewModelCollection);
            }
            set
            {
                // Also raises a change for Recap, which is built from the targets.
                SetValue(c => c.TargetViewModelCollection, value, x => x.Recap);
            }
        }

        /// <summary>
        /// Multiplier of 0.75 plus 0.25 per level step; a level whose underlying value is 1 gives
        /// 1.0, and value 3 gives 1.5.
        /// </summary>
        protected Double LevelBonus => (int) Level * .25 + .75;

        /// <summary>
        /// Chooses the subclass from the first interface the stored match implements, checked in
        /// the order shown; a match implementing none gives null.
        /// </summary>
        public static BaseTargetMatchViewModel Create(ITargetMatch match)
        {
            if (match is ITargetMatchShootingGallery targetMatchShootingGallery)
            {
                return new TargetShootingGalleryMatchViewModel(targetMatchShootingGallery);
            }

            if (match is ITargetMatchSimonSays targetMatchSimonSays)
            {
                return new TargetSimonSaysMatchViewModel(targetMatchSimonSays);
            }

            if (match is ITargetMatchTacticalAssault targetMatchTacticalAssault)
            {
                return new TargetTacticalAssaultMatchViewModel(targetMatchTacticalAssault);
            }

            if (match is ITargetMatchTacticalCourse targetMatchTacticalCourse)
            {
                return new TargetTacticalCourseMatchViewModel(targetMatchTacticalCourse);
            }

            return null;
        }

        /// <summary>
        /// Builds a new match for the selected mission's game mode; any mode not listed throws.
        /// </summary>
        public static BaseTargetMatchViewModel Create(MatchSetupViewModel matchSetupViewModel)
        {
            switch (matchSetupViewModel.SelectedMission.GameModeType)
            {
                case GameModeType.TacticalAssault:
                    return new TargetTacticalAssaultMatchViewModel(matchSetupViewModel);
                case GameModeType.TacticalCourse:
                    return new TargetTacticalCourseMatchViewModel(matchSetupViewModel);
                case GameModeType.ShootingGallery:
                    return new TargetShootingGalleryMatchViewModel(matchSetupViewModel);
                case GameModeType.SimonSays:
                    return new TargetSimonSaysMatchViewModel(matchSetupViewModel);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Orders best-first: higher Score, then higher Level, then lower SpeedSeconds, then
        /// earlier Created come first. A null other compares as equal. Example: two matches both
        /// scoring 900 on the same level, taking 30 s and 35 s, put the 30 s one first.
        /// </summary>
        public virtual Int32 CompareTo(BaseTargetMatchViewModel other)
        {
            if (other == null)
            {
                return 0;
            }

            if (Score > other.Score)
            {
                return -1;
            }

            if (Score < other.Score)
            {
                return 1;
            }

            if ((int) Level > (int) other.Level)
            {
                return -1;
            }

            if ((int) Level < (int) other.Level)
            {
                return 1;
            }

            if (SpeedSeconds < other.SpeedSeconds)
            {
                return -1;
            }

            if (SpeedSeconds > other.SpeedSeconds)
            {
                return 1;
            }

            if (Created < other.Created)
            {
                return -1;
            }

            if (Created > other.Created)
            {
                return 1;
            }

            return 0;
        }

        #region IComparable

        public Int32 CompareTo(Object obj)
        {
            // Any object that is not a BaseTargetMatchViewModel becomes null here and so compares
            // as equal.
            return CompareTo(obj as BaseTargetMatchViewModel);
        }

        #endregion

        #region ITargetMatch

        public void StartMatch()
        {
            // Only a NotStarted match can start, so a second call or a loaded match does nothing.
            if (State != MatchPlayState.NotStarted)
            {
                return;
            }

            State = MatchPlayState.Active;
            Parent.IsMatchActive = true;

            // The hit monitor and the match logic run on separate pool threads and talk through
            // the gate, the queue and TargetHit.
            ThreadPool.QueueUserWorkItem(MonitorForHits);

            ThreadPool.QueueUserWorkItem(x => RunMatch());
        }

        /// <summary>
        /// Stops the clock and closes the hit gate before the ending plays. Completed is raised
        /// only when isCompleted is true, so an aborted match ends quietly.
        /// </summary>
        public void StopMatch(Boolean isCompleted = true)
        {
            _timer.Stop();
            State = MatchPlayState.CompleteCorrect;
            Parent.IsMatchActive = false;
            Parent.IsMatchComplete = isCompleted;
            Parent.IsMatchLoaded = false;
            StopMonitorHits();
            ShowEnding();

            if (isCompleted)
            {
                OnCompleted();
            }
        }

        #endregion

        #region Abstracts

        public abstract String Recap { get; }
        public abstract TalroDor.Data.TargetMatch GetTargetMatch();
        public abstract void RunMatch();
        protected abstract Double CalculateScore();

        #endregion

        #region Events

        public event EventHandler<EventArgs> Completed;

        #endregion

        #region Protected Members

        /// <summary>
        /// Takes the oldest queued hit, or null when none is queued, and clears its hit flag under
        /// the shared lock so it is not queued again as a new hit.
        /// </summary>
        protected TargetViewModel GetLastHitTarget()
        {
            TargetViewModel targetViewModel;

            lock (LockObject)
            {
                HitTargetViewModels.TryDequeue(out targetViewModel);
                targetViewModel?.ClearHit();
            }

            return targetViewModel;
        }

        protected void OnCompleted()
        {
            Completed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void ShowEnding()
        {
            foreach (var target in TargetViewModelCollection.TargetWiredViewModels)
            {
                // Wired targets double-flash and beep, while wireless targets blink and beep; the
                // remaining arguments are passed as given.
                target.UpdateState(IRState.InActive, LEDMode.DoubleFlash, 4, SpeakerMode.RepeatingBeep, 2, IRState.InActive, LEDMode.InActive, 0, SpeakerMode.InActive, 0, UInt32.MaxValue);
            }

            foreach (var target in TargetViewModelCollection.TargetWirelessViewModels)
            {
                target.UpdateState(IRState.InActive, LEDMode.Blink, 4, SpeakerMode.RepeatingBeep, 2, IRState.InActive, LEDMode.InActive, 0, SpeakerMode.InActive, 0, UInt32.MaxValue);
            }
        }

        protected void StartMatchTimer()
        {
            // Resets the start point, so SpeedSeconds counts from this call.
            _dateTime = DateTime.Now;
            _timer.Start();
        }

        protected void StartMonitorHits()
        {
            // Clears any leftover TargetHit signal before opening the gate, so a waiter sees only
            // hits from this round.
            TargetHit.Reset();
            _monitorHits.Set();
        }

        protected void StopMonitorHits()
        {
            _monitorHits.Reset();
        }

        #endregion

        #region Private Members

        private void _timer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            // Runs on a timer thread every 100 ms and stores the seconds elapsed since
            // StartMatchTimer.
            SpeedSeconds = (DateTime.Now - _dateTime).TotalSeconds;
        }

        /// <summary>
        /// Runs one polling pass and returns true when hits are waiting in the queue. A target
        /// stays hit until GetLastHitTarget clears it.
        /// </summary>
        private Boolean EnqueueHitTargets()
        {
            if (State == MatchPlayState.CompleteCorrect)
            {
                return false;
            }

            lock (LockObject)
            {
                foreach (var target in TargetViewModelCollection.Where(target => target.IsHit()))
                {
                    HitTargetViewModels.Enqueue(target);
                }
            }

            // State is checked again after taking the lock, because StopMatch may have run in the
            // meantime.
            if (State == MatchPlayState.CompleteCorrect)
            {
                return false;
            }

            // Integer pause of 75 ms divided by the number of hit-monitoring targets, with a floor
            // of one target: 3 targets give 25 ms, 4 give 18 ms and none give 75 ms.
            var delay = 75 / Math.Max(TargetViewModelCollection.Count(x => x.MonitorHitState), 1);

            Thread.Sleep(delay);

            // Also true when hits from an earlier pass are still queued.
            return !HitTargetViewModels.IsEmpty;
        }

        private TargetWirelessViewModel FindTarget(ISerialMessage serialMessage)
        {
            // Only wireless targets are matched by the message's source address; if none matches,
            // the result is null.
            return TargetViewModelCollection.TargetWirelessViewModels.FirstOrDefault(x => x.Address == serialMessage.SourceAddress);
        }

        private void MonitorForHits(Object state)
        {
            // Hit events are received only while this loop runs, and the subscription is dropped
            // when the match completes.
            _eventHub.Subscribe<ClientEventHit>(OnClientEventHit);

            while (State != MatchPlayState.CompleteCorrect)
            {
                // Blocks until StartMonitorHits opens the gate.
                _monitorHits.WaitOne();

                if (!EnqueueHitTargets())
                {
                    continue;
                }

                // Closes the gate before signalling, so polling pauses while the hit is handled,
                // and resumes only on the next StartMonitorHits.
                StopMonitorHits();
                TargetHit.Set();
            }

            _eventHub.Unsubscribe<ClientEventHit>(OnClientEventHit);
        }

        private void OnClientEventHit(ClientEventHit message)
        {
            lock (LockObject)
            {
                var targetWirelessViewModel = FindTarget(message);

                // Hits on unknown addresses, or on targets not currently watching for hits, are
                // ignored.
                if (targetWirelessViewModel == null || !targetWirelessViewModel.MonitorHitState)
                {
                    return;
                }

                // The shooter id is recorded as eight uppercase hex digits, so 255 becomes
                // 000000FF.
                targetWirelessViewModel.MarkHit(message.ShotById.ToString("X8"));
            }
        }

        #endregion
    }
}
