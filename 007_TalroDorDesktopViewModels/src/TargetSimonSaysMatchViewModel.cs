/*
 * Runs a memory-sequence match: each round adds one random target to a growing sequence, lights
 * the whole sequence in order, then waits for the shooter to hit the targets in that same order.
 * RunMatch is a state machine driven by _runningState, and it loops only while State is Running. A
 * correct hit adds a fraction of a sequence to SequencesCompleted and a wrong hit ends the match.
 * CalculateScore later turns that fractional count into points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TalroDor.Common.Enums;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Data.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public class TargetSimonSaysMatchViewModel : BaseTargetMatchViewModel, ITargetMatchSimonSays
    {
        #region Fields

        /// <summary>
        /// Pause in milliseconds before each sequence is shown, passed to Thread.Sleep.
        /// </summary>
        private const int BreakBetweenRounds = 2000;
        /// <summary>
        /// Milliseconds each target stays lit before the next one in the sequence is shown. Only
        /// the setup constructor sets it, from _targetMatchLevelDelay.
        /// </summary>
        private readonly int _delay;
        /// <summary>
        /// Kept across rounds: each SequenceDisplay pass appends one target, so every round replays
        /// all earlier targets plus a new one. The same target can appear more than once.
        /// </summary>
        private readonly List<TargetViewModel> _sequence = new List<TargetViewModel>();
        private RunningState _runningState = RunningState.InitializeTargets;

        /// <summary>
        /// Display delay per level, shorter at higher levels. A Level missing from this table makes
        /// the constructor lookup throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<TargetMatchLevel, int> _targetMatchLevelDelay = new Dictionary<TargetMatchLevel, int>
                                                                                    {
                                                                                        { TargetMatchLevel.Level1, 550 },
                                                                                        { TargetMatchLevel.Level2, 450 },
                                                                                        { TargetMatchLevel.Level3, 350 },
                                                                                        { TargetMatchLevel.Level4, 250 },
                                                                                        { TargetMatchLevel.Level5, 50 }
                                                                                    };
        #endregion


        #region Constructor

        public TargetSimonSaysMatchViewModel(ITargetMatchSimonSays targetMatch) : base(targetMatch, GameModeType.SimonSays)
        {
            // Restores the count from a stored match. This constructor does not set _delay.
            SequencesCompleted = targetMatch.SequencesCompleted;
        }

        public TargetSimonSaysMatchViewModel(MatchSetupViewModel matchSetupViewModel) : base(matchSetupViewModel)
        {
            _delay = _targetMatchLevelDelay[Level];
        }

        #endregion

        #region Override Properties

        /// <summary>
        /// Shows one decimal place, so 2.6667 sequences is shown as "2.7".
        /// </summary>
        public override string Recap => string.Format("{0:0.0} {1}", SequencesCompleted, DisplayResources.SequencesCompleted);

        #endregion

        #region ITargetMatchSimonSays Properties

        public double SequencesCompleted
        {
            get => GetValue<TargetSimonSaysMatchViewModel, double>(c => c.SequencesCompleted);
            // The setter also raises change notification for Recap, because Recap is built from
            // this value.
            private set => SetValue<TargetSimonSaysMatchViewModel, double>(c => c.SequencesCompleted, value, c => c.Recap);
        }

        #endregion

        #region Override Methods

        public override TargetMatch GetTargetMatch()
        {
            return new TargetMatchSimonSays(this);
        }

        public override void RunMatch()
        {
            // Index into _sequence of the next target the shooter must hit. It is reset at the
            // start of each round.
            var sequenceToShoot = 0;
            // Share of one sequence each correct hit is worth, set to 1 / sequence length.
            var sequenceIncrement = 0.0;

            while (State == MatchPlayState.Running)
            {
                switch (_runningState)
                {
                    case RunningState.InitializeTargets:

                        foreach (var targetViewModel in TargetViewModelCollection)
                        {
                            // Every target gets the same Off LED and speaker settings, so the
                            // match starts from a uniform state before the timer starts.
                            targetViewModel.UpdateState(IRState.Off, LEDMode.Off, 0, SpeakerMode.Off, 0, IRState.Off, LEDMode.Off, 0, SpeakerMode.Off, 0, uint.MaxValue);
                        }

                        _runningState = RunningState.SequenceDisplay;
                        StartMatchTimer();
                        break;

                    case RunningState.SequenceDisplay:
                        // The round's single new target is picked at random and appended to the
                        // end of the sequence.
                        _sequence.Add(TargetViewModelCollection.RandomTargetViewModel());
                        Thread.Sleep(BreakBetweenRounds);

                        foreach (var targetViewModel in _sequence)
                        {
                            // Each target in the sequence gets the same state update, with a
                            // _delay pause after it, so the targets are shown one by one in
                            // sequence order.
                            targetViewModel.UpdateState(IRState.Off, LEDMode.On, 1, SpeakerMode.NoChange, 0, IRState.On, LEDMode.Off, 0, SpeakerMode.Off, 0, uint.MaxValue);
                            Thread.Sleep(_delay);
                        }

                        sequenceToShoot = 0;
                        _runningState = RunningState.ShootSequence;
                        // For example, a 3-target sequence makes each correct hit worth 1/3 of a
                        // sequence.
                        sequenceIncrement = 1.0 / _sequence.Count;

                        // Old hits are cleared before monitoring starts, so hits made while the
                        // sequence was displayed are not counted.
                        TargetViewModelCollection.ForEach(x => x.ClearHit());
                        StartMonitorHits();

                        break;

                    case RunningState.ShootSequence:
                        // Blocks the match thread until a hit is signalled.
                        TargetHit.WaitOne();

                        var hitTargetViewModel = GetLastHitTarget();

                        // A hit counts only if it is on the target at the expected position. Any
                        // other target ends the match at once.
                        if (_sequence[sequenceToShoot] == hitTargetViewModel)
                        {
                            hitTargetViewModel.UpdateState(IRState.Off, LEDMode.On, 1, SpeakerMode.Sound_200ms_Alarm, 1, IRState.On, LEDMode.Off, 0, SpeakerMode.Off, 0, uint.MaxValue);
                            SequencesCompleted += sequenceIncrement;
                            sequenceToShoot++;

                            if (sequenceToShoot >= _sequence.Count)
                            {
                                _runningState = RunningState.SequenceDisplay;
                                // Rounding removes floating-point drift. Three additions of 1/3 to
                                // 2.0 can come out as 2.9999…, and rounding makes it exactly 3.
                                SequencesCompleted = Math.Round(SequencesCompleted, 0);
                            }
                            else
                            {
                                // Monitoring is started again after each correct hit, so the next
                                // hit in the same round can be detected.
                                StartMonitorHits();
                            }
                        }
                        else
                        {
                            StopMatch(true);
                        }

                        break;
                }
            }
        }

        protected override double CalculateScore()
        {
            // The whole part counts finished sequences. The fraction stands for progress through
            // the round that was under way when the match ended.
            var complete = (int)SequencesCompleted;
            var diff = SequencesCompleted - complete;
            // Turns the fraction back into a number of correct hits, because the sequence in round
            // complete+1 has complete+1 targets. For example, 2.6667 gives complete 2, diff 0.6667
            // and multiplier 2.0.
            var multiplier = diff * (complete + 1);
            // Each finished sequence is worth 250 points and each hit in the unfinished one 25,
            // scaled by LevelBonus. For example, 2.6667 gives (500 + 50) × LevelBonus.
            var score = ((complete * 250) + (multiplier * 25)) * LevelBonus;

            return Math.Round(score, 2);
        }

        #endregion


        #region Support Classes / Enumerations

        private enum RunningState
        {
            InitializeTargets,
            SequenceDisplay,
            ShootSequence
        }

        #endregion

    }
}
