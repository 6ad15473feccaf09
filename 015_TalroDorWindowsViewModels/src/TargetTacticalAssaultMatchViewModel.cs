/*
 * Runs a shoot/don't-shoot match in which every bad-guy and good-guy target is lit at once. Bad
 * guys are set up with a beep and good guys with a siren, and each hit is then counted by target
 * type. RunMatch is a two-state machine kept in _runningState and loops while State is Running.
 * The match ends through StopMatch once bad-guy hits reach the number of bad-guy targets, while
 * good-guy hits are only counted. The first constructor restores the hit counts and totals of a
 * stored match.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using TalroDor.Data.Interfaces;

#pragma warning disable 1591

namespace TalroDor.Windows.ViewModels
{
    public class TargetTacticalAssaultMatchViewModel : BaseTargetTacticalMatchViewModel, ITargetMatchTacticalAssault
    {
        #region Constructors

        #region <Constructors>

        public TargetTacticalAssaultMatchViewModel(ITargetMatchTacticalAssault targetMatch)
            : base(targetMatch)
        {
            GoodGuyHits = targetMatch.GoodGuyHits;
            BadGuyHits = targetMatch.BadGuyHits;
            TotalBadGuys = targetMatch.TotalBadGuys;
            TotalGoodGuys = targetMatch.TotalGoodGuys;
        }

        public TargetTacticalAssaultMatchViewModel(short sessionId, string playerName, TalroDor.Common.Enums.TargetMatchLevel level,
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
            get { return TalroDor.Common.Enums.TargetGameMode.TacticalAssault; }
        }

        #endregion

        #region <GameName>

        public override string GameName
        {
            get { return "Tactical Assault"; }
        }

        #endregion

        /*************** Private Members *******************/

        #region Fields

        private RunningState _runningState = RunningState.TurnOnTargets;

        #endregion

        #region Nested type: RunningState

        /// <summary>
        /// TurnOnTargets runs once to light the course, and Shooting then repeats for every hit.
        /// </summary>
        private enum RunningState
        {
            TurnOnTargets,
            Shooting
        }

        #endregion

        #endregion

        #region Methods

        #region <RunMatch>

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public override void RunMatch()
        {
            // Counted from Targets on each call, independently of the TotalBadGuys property. With
            // no bad guys at all, the first hit of any kind ends the match, because 0 ≥ 0.
            int totalBadGuys = Targets.Count(t => t.TargetType == PelbeNo.Common.Enums.TargetType.BadGuy);
            while (State == PelbeNo.Common.Enums.MatchPlayState.Running)
            {
                switch (_runningState)
                {
                    // Targets of any type other than BadGuy or GoodGuy are not set up here.
                    case RunningState.TurnOnTargets:
                        foreach (TargetViewModel target in Targets)
                            switch (target.TargetType)
                            {
                                case PelbeNo.Common.Enums.TargetType.BadGuy:
                                    // The bad-guy and good-guy setups differ only in the second
                                    // speaker setting: Beep with 1 versus Siren with 3.
                                    target.UpdateState(PelbeNo.IO.Ports.RS485.Target.Enums.IRState.NonTargetBlink,
                                                       PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Blink, 255,
                                                       PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Off,
                                                       0,
                                                       PelbeNo.IO.Ports.RS485.Target.Enums.IRState.TargetOff,
                                                       PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Off, 0,
                                                       PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Beep,
                                                       1, uint.MaxValue);
                                    break;
                                case PelbeNo.Common.Enums.TargetType.GoodGuy:
                                    target.UpdateState(PelbeNo.IO.Ports.RS485.Target.Enums.IRState.NonTargetBlink,
                                                       PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Blink, 255,
                                                       PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Off,
                                                       0,
                                                       PelbeNo.IO.Ports.RS485.Target.Enums.IRState.TargetOff,
                                                       PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Off, 0,
                                                       PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Siren,
                                                       3, uint.MaxValue);
                                    break;
                            }
                        // Monitoring and the timer start only after every target has been set up.
                        // The state change keeps this setup from running again.
                        StartMonitorHits();
                        StartMatchTimer();
                        _runningState = RunningState.Shooting;
                        break;
                    case RunningState.Shooting:
                        // Blocks until a hit is signalled, marks that target as hit, then counts
                        // it. A hit on a target of any other type changes no counter.
                        TargetHit.WaitOne();
                        LastHitTarget.UpdateStateToHit();
                        switch (LastHitTarget.TargetType)
                        {
                            case PelbeNo.Common.Enums.TargetType.BadGuy:
                                BadGuyHits++;
                                break;
                            case PelbeNo.Common.Enums.TargetType.GoodGuy:
                                GoodGuyHits++;
                                break;
                        }
                        // For example, with 3 bad guys the third bad-guy hit stops the match,
                        // however many good guys were hit. Otherwise monitoring restarts for the
                        // next hit.
                        if (BadGuyHits >= totalBadGuys)
                            StopMatch();
                        else
                            StartMonitorHits();
                        break;
                }
            }
        }

        #endregion

        #endregion
    }
}
