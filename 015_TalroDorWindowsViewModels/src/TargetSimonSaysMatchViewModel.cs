/*
 * Runs a memory game on the hardware targets. Each round appends one randomly chosen target to a
 * growing sequence, flashes the whole sequence in order, then waits for the player to hit those
 * targets in the same order. RunMatch drives a three-state machine held in _runningState and loops
 * while the match State stays Running. A correct hit adds a fraction of a sequence to
 * SequencesCompleted, and the first wrong hit calls StopMatch. CalculateScore and Recap both
 * derive their results from SequencesCompleted, so that one value carries the player's progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Data.Interfaces;
using PelbeNo.Common.Enums;

#pragma warning disable 1591

namespace TalroDor.Windows.ViewModels
{
    public class TargetSimonSaysMatchViewModel : BaseTargetMatchViewModel, ITargetMatchSimonSays
    {
        #region Constructors

        #region <Constructors>

        /// <summary>
        /// Rebuilds the view model from a stored match, carrying over its SequencesCompleted so
        /// Recap and CalculateScore reflect the saved progress.
        /// </summary>
        public TargetSimonSaysMatchViewModel(ITargetMatchSimonSays targetMatch)
            : base(targetMatch)
        {
            SequencesCompleted = targetMatch.SequencesCompleted;
        }

        public TargetSimonSaysMatchViewModel(short sessionId, string playerName, TalroDor.Common.Enums.TargetMatchLevel level,
                                             IEnumerable<TargetViewModel> targets)
            : base(sessionId, playerName, level, targets)
        {
        }

        #endregion

        #endregion

        #region Properties

        #region <GameMode>

        public override TalroDor.Common.Enums.TargetGameMode GameMode
        {
            get { return TalroDor.Common.Enums.TargetGameMode.SimonSays; }
        }

        #endregion

        #region <GameName>

        public override string GameName
        {
            get { return "Simon Says"; }
        }

        #endregion

        #region <Recap>

        public override string Recap
        {
            // One decimal place shows a round in progress: 3.5 reads as "3.5 Sequences Completed".
            get { return string.Format("{0:0.0} Sequences Completed", SequencesCompleted); }
        }

        #endregion

        #region <SequencesCompleted>

        /// <summary>
        /// The whole part counts finished rounds, and the fraction is the share of the current
        /// sequence hit correctly so far. Round n has n items and each correct hit adds 1/n, so a
        /// finished round adds one.
        /// </summary>
        public double SequencesCompleted
        {
            get { return GetValue(() => SequencesCompleted); }
            // Setting this also names Recap, whose text is derived from this value.
            private set { SetValue(() => SequencesCompleted, value, c => c.Recap); }
        }

        #endregion

        #region <DelayBetweenSequenceItemDisplay>

        /// <summary>
        /// Milliseconds between sequence items, falling by 100 per level from 550 at Level1 to 150
        /// at Level5. Any other level throws ArgumentException, which escapes RunMatch when a
        /// display phase begins.
        /// </summary>
        private int DelayBetweenSequenceItemDisplay
        {
            get
            {
                switch (Level)
                {
                    case TalroDor.Common.Enums.TargetMatchLevel.Level1:
                        return 550;
                    case TalroDor.Common.Enums.TargetMatchLevel.Level2:
                        return 450;
                    case TalroDor.Common.Enums.TargetMatchLevel.Level3:
                        return 350;
                    case TalroDor.Common.Enums.TargetMatchLevel.Level4:
                        return 250;
                    case TalroDor.Common.Enums.TargetMatchLevel.Level5:
                        return 150;
                    default:
                        throw new ArgumentException("Invalid Level");
                }
            }
        }

        #endregion

        #endregion

        #region Methods

        #region <CalculateScore>

        /// <summary>
        /// Converts progress into points: 250 per finished sequence plus 25 per correct hit in the
        /// unfinished one, scaled by LevelBonus and rounded to two decimals.
        /// </summary>
        protected override double CalculateScore()
        {
            int wholeSequences = (int)SequencesCompleted;
            double partialSequence = SequencesCompleted - wholeSequences;
            // The unfinished round holds wholeSequences + 1 items, so the fraction times that
            // length gives the hits made in it. For example, 3.5 gives 3 whole sequences and 0.5 ×
            // 4 = 2 hits, so the score is (750 + 50) × LevelBonus.
            double partialSequenceValue = partialSequence * (wholeSequences + 1);
            double score = (wholeSequences * 250 + partialSequenceValue * 25d) * LevelBonus;
            return Math.Round(score, 2);
        }

        #endregion

        #region <RunMatch>

        public override void RunMatch()
        {
            // Index into _sequence of the next target the player must hit; it is reset to zero
            // before each shooting phase.
            int matchCounter = 0;
            // Share of one sequence that each correct hit is worth: 1 divided by the current
            // sequence length.
            double scorePerTarget = 0;
            while (State == PelbeNo.Common.Enums.MatchPlayState.Running)
            {
                switch (_runningState)
                {
                    // Puts every target into the same idle state with its LED off before the first
                    // round, then starts the match timer once.
                    case RunningState.InitializeTargets:
                        foreach (TargetViewModel target in Targets.Cast<TargetViewModel>())
                            target.UpdateState(PelbeNo.IO.Ports.RS485.Target.Enums.IRState.NonTargetBlink,
                                               PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Off,
                                               0,
                                               PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Off, 0,
                                               PelbeNo.IO.Ports.RS485.Target.Enums.IRState.NonTargetBlink,
                                               PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Off,
                                               0,
                                               PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Off, 0,
                                               uint.MaxValue);
                        _runningState = RunningState.SequenceDisplay;
                        StartMatchTimer();
                        break;
                    case RunningState.SequenceDisplay:
                        // Each pick is independent, so the same target can appear several times in
                        // one sequence.
                        int id = MatchRandomizer.Next(0, Targets.Count);
                        _sequence.Add(Targets.Cast<TargetViewModel>().ElementAt(id));
                        // Pauses BreakBetweenRounds (2000 ms) before every display, including the
                        // first.
                        System.Threading.Thread.Sleep(BreakBetweenRounds);
                        int delay = DelayBetweenSequenceItemDisplay;
                        // Replays the whole sequence from its first item, not just the new one,
                        // lighting and blipping each target and waiting delay milliseconds after
                        // each.
                        foreach (TargetViewModel target in _sequence)
                        {
                            target.UpdateState(PelbeNo.IO.Ports.RS485.Target.Enums.IRState.NonTargetBlink,
                                               PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.On,
                                               1,
                                               PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Blip, 0,
                                               PelbeNo.IO.Ports.RS485.Target.Enums.IRState.TargetOff,
                                               PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Off,
                                               0,
                                               PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Off, 0,
                                               uint.MaxValue);
                            System.Threading.Thread.Sleep(delay);
                        }
                        matchCounter = 0;
                        _runningState = RunningState.ShootSequence;
                        // For example, with a 4-item sequence each correct hit adds 0.25.
                        scorePerTarget = 1d/_sequence.Count;
                        // Hit monitoring is started only after the whole sequence has been shown.
                        StartMonitorHits();
                        break;
                    case RunningState.ShootSequence:
                        // Blocks until TargetHit is signalled, then compares LastHitTarget with
                        // the target expected at matchCounter.
                        TargetHit.WaitOne();
                        // Any hit other than the expected target ends the match through StopMatch.
                        // The progress earned so far stays in SequencesCompleted.
                        if (_sequence[matchCounter] == LastHitTarget)
                        {
                            // Clears the hit and gives beep feedback on the correctly hit target
                            // before counting it.
                            LastHitTarget.ClearHit();
                            LastHitTarget.UpdateState(PelbeNo.IO.Ports.RS485.Target.Enums.IRState.NonTargetBlink,
                                                      PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.On, 1,
                                                      PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Beep,
                                                      1,
                                                      PelbeNo.IO.Ports.RS485.Target.Enums.IRState.TargetOff,
                                                      PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Off, 0,
                                                      PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Off,
                                                      0, uint.MaxValue);
                            SequencesCompleted += scorePerTarget;
                            matchCounter++;
                            // After the last item the machine returns to SequenceDisplay, which
                            // adds one more target. Otherwise monitoring restarts for the next
                            // item.
                            if (matchCounter >= _sequence.Count)
                            {
                                _runningState = RunningState.SequenceDisplay;
                                // Rounding removes floating-point drift from sums such as 1/3
                                // added three times, which keeps the whole part an exact count of
                                // finished rounds.
                                SequencesCompleted = Math.Round(SequencesCompleted, 0);
                            }
                            else
                                StartMonitorHits();
                        }
                        else
                            StopMatch();
                        break;
                }
            }
        }

        #endregion

        #endregion

        /*************** Private Members *******************/

        #region Fields

        private const int BreakBetweenRounds = 2000;
        /// <summary>
        /// Grows by one target per round and is never cleared, so round n always shows and expects
        /// n items.
        /// </summary>
        private readonly List<TargetViewModel> _sequence = new List<TargetViewModel>();
        /// <summary>
        /// Current phase of RunMatch. It starts at InitializeTargets so the targets are reset
        /// before the first sequence.
        /// </summary>
        private RunningState _runningState = RunningState.InitializeTargets;

        #endregion

        #region Nested type: RunningState

        private enum RunningState
        {
            InitializeTargets,
            SequenceDisplay,
            ShootSequence
        }

        #endregion
    }
}
