/*
 * Runs a course through the targets in list order, with bad-guy targets brought to life one at a
 * time. A forward-only cursor, _currentTargetIndex, walks Targets. Each activation step lights the
 * good guys before the next bad guy, then that bad guy, then the good guys after it up to the
 * following bad guy. RunMatch is a three-state machine in _runningState that loops while State is
 * Running. A bad-guy hit triggers the next activation, a good-guy hit is counted and shooting
 * continues, and StopMatch is called when bad-guy hits reach the bad-guy count or no bad guy
 * remains.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using TalroDor.Data.Interfaces;

#pragma warning disable 1591

namespace TalroDor.Windows.ViewModels
{
    public class TargetTacticalCourseMatchViewModel : BaseTargetTacticalMatchViewModel, ITargetMatchTacticalCourse
    {
        #region Constructors

        #region <Constructors>

        public TargetTacticalCourseMatchViewModel(ITargetMatchTacticalCourse targetMatch)
            : base(targetMatch)
        {
            GoodGuyHits = targetMatch.GoodGuyHits;
            BadGuyHits = targetMatch.BadGuyHits;
            TotalBadGuys = targetMatch.TotalBadGuys;
            TotalGoodGuys = targetMatch.TotalGoodGuys;
        }

        public TargetTacticalCourseMatchViewModel(short sessionId, string playerName, TalroDor.Common.Enums.TargetMatchLevel level,
                                                  System.Collections.Generic.IEnumerable<TargetViewModel> targets)
            : base(sessionId, playerName, level, targets)
        {
        }

        #endregion

        #endregion

        #region Properties

        #region <GameMode>

        public override TalroDor.Common.Enums.TargetGameMode GameMode
        {
            get { return TalroDor.Common.Enums.TargetGameMode.TacticalCourse; }
        }

        #endregion

        #region <GameName>

        public override string GameName
        {
            get { return "Tactical Course"; }
        }

        #endregion

        /*************** Private Members *******************/

        #region Fields

        private RunningState _runningState = RunningState.PrepareTargets;
        /// <summary>
        /// Cursor into Targets. It starts at 0 and only moves forward, so each target is activated
        /// at most once per match.
        /// </summary>
        private int _currentTargetIndex;

        #endregion

        #region Nested type: RunningState

        /// <summary>
        /// PrepareTargets runs once. After it, ActivateNextBadGuy and Shooting alternate, with one
        /// activation per bad-guy hit.
        /// </summary>
        private enum RunningState
        {
            PrepareTargets,
            ActivateNextBadGuy,
            Shooting
        }

        #endregion

        #endregion

        #region Methods

        #region <RunMatch>

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public override void RunMatch()
        {
            // Counted on each call, separately from the TotalBadGuys property.
            int totalBadGuys = Targets.Count(t => t.TargetType == PelbeNo.Common.Enums.TargetType.BadGuy);
            while (State == PelbeNo.Common.Enums.MatchPlayState.Running)
                switch (_runningState)
                {
                    // Turns every target fully off so that only targets the cursor reaches are
                    // lit.
                    case RunningState.PrepareTargets:
                        foreach (TargetViewModel target in Targets)
                            target.UpdateState(PelbeNo.IO.Ports.RS485.Target.Enums.IRState.TargetOff,
                                               PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Off, 0,
                                               PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Off, 0,
                                               PelbeNo.IO.Ports.RS485.Target.Enums.IRState.TargetOff,
                                               PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Off, 0,
                                               PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Off, 0,
                                               uint.MaxValue);

                        StartMatchTimer();
                        _runningState = RunningState.ActivateNextBadGuy;
                        break;
                    // For example, with the order G, B, G, G, B, the first pass lights indexes 0
                    // to 3 and leaves the cursor at 4. After that bad guy is hit, the next pass
                    // lights only index 4 and leaves the cursor at 5.
                    case RunningState.ActivateNextBadGuy:
                        // Activate any "Good Guy" targets that proceed the next bad guy
                        ActivateGoodGuyUntilBadGuyFound();

                        // Activate the next bad guy just in front of our current target position.
                        bool badGuyFound = ActivateBadGuy();

                        // False means the cursor ran past the end without finding another target
                        // to activate, so the course is finished.
                        if (!badGuyFound)
                            StopMatch();
                        else
                        {
                            // Activate any "Good Guy" targets just behind the next bad guy target.
                            ActivateGoodGuyUntilBadGuyFound();

                            // Prepare for the next hit
                            StartMonitorHits();
                            // Shooting is entered only after monitoring has been restarted.
                            _runningState = RunningState.Shooting;
                        }
                        break;
                    case RunningState.Shooting:
                        // Blocks until a hit is signalled, then marks that target as hit.
                        TargetHit.WaitOne();
                        LastHitTarget.UpdateStateToHit();
                        switch (LastHitTarget.TargetType)
                        {
                            case PelbeNo.Common.Enums.TargetType.BadGuy:
                                BadGuyHits++;
                                // Only a bad-guy hit advances the course. A good-guy hit re-arms
                                // monitoring and keeps waiting in Shooting.
                                _runningState = RunningState.ActivateNextBadGuy;
                                break;
                            case PelbeNo.Common.Enums.TargetType.GoodGuy:
                                GoodGuyHits++;
                                StartMonitorHits();
                                break;
                        }
                        // Checked after every hit. With 2 bad guys, the second bad-guy hit calls
                        // StopMatch here. Targets of other types never raise BadGuyHits.
                        if (BadGuyHits >= totalBadGuys)
                            StopMatch();
                        break;
                }
        }

        #endregion

        #region <ActivateBadGuy>

        /// <summary>
        /// Skips good guys without lighting them, lights the target at the cursor whatever its
        /// type, and moves past it. It returns false once the cursor reaches the end. In RunMatch
        /// the preceding call has already lit those good guys, so the skip loop normally finds
        /// none.
        /// </summary>
        private bool ActivateBadGuy()
        {
            while (_currentTargetIndex < Targets.Count && Targets[_currentTargetIndex].TargetType == PelbeNo.Common.Enums.TargetType.GoodGuy)
                _currentTargetIndex++;

            if (_currentTargetIndex < Targets.Count)
            {
                ActivateCurrentTarget();
                _currentTargetIndex++;
                return true;
            }
            return false;
        }

        #endregion

        #region <ActivateGoodGuyUntilBadGuyFound>

        /// <summary>
        /// Lights consecutive good-guy targets from the cursor. It stops at the first target of
        /// another type or at the end of the list, leaving the cursor on that target.
        /// </summary>
        private void ActivateGoodGuyUntilBadGuyFound()
        {
            while (_currentTargetIndex < Targets.Count && Targets[_currentTargetIndex].TargetType == PelbeNo.Common.Enums.TargetType.GoodGuy)
            {
                ActivateCurrentTarget();
                _currentTargetIndex++;
            }
        }

        #endregion

        #region <ActivateCurrentTarget>

        /// <summary>
        /// Lights the target under the cursor with the same bad-guy or good-guy settings used by
        /// the tactical assault game; targets of other types are left unchanged. The caller must
        /// keep the cursor below Targets.Count.
        /// </summary>
        private void ActivateCurrentTarget()
        {
            TargetViewModel currentTarget = Targets[_currentTargetIndex];
            switch (currentTarget.TargetType)
            {
                case PelbeNo.Common.Enums.TargetType.BadGuy:
                    currentTarget.UpdateState(PelbeNo.IO.Ports.RS485.Target.Enums.IRState.NonTargetBlink,
                                              PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Blink, 255,
                                              PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Off, 0,
                                              PelbeNo.IO.Ports.RS485.Target.Enums.IRState.TargetOff,
                                              PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Off, 0,
                                              PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Beep,
                                              1, uint.MaxValue);
                    break;
                case PelbeNo.Common.Enums.TargetType.GoodGuy:
                    currentTarget.UpdateState(PelbeNo.IO.Ports.RS485.Target.Enums.IRState.NonTargetBlink,
                                              PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Blink, 255,
                                              PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Off, 0,
                                              PelbeNo.IO.Ports.RS485.Target.Enums.IRState.TargetOff,
                                              PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Off, 0,
                                              PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Siren,
                                              3, uint.MaxValue);
                    break;
            }
        }

        #endregion

        #endregion
    }
}
