/*
 * Runs a tactical course in which targets are activated in collection order, one bad target at a
 * time. Each activation also activates the good targets that come before and after that bad
 * target, stopping at the next bad one. _currentTargetIndex only moves forward through
 * TargetViewModelCollection, and it is shared by ActivateBadGuy, ActivateGoodGuyUntilBadGuyFound
 * and ActivateCurrentTarget. A hit on the active bad target sends RunMatch back to
 * ActivateNextBadGuy. The match stops once the bad-target hits reach TotalBadGuys or no bad target
 * remains.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Data.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public class TargetTacticalCourseMatchViewModel : BaseTargetTacticalMatchViewModel, ITargetMatchTacticalCourse
    {
        #region Fields

        /// <summary>
        /// Position of the next target not yet activated. It is never reset, so one instance walks
        /// through the collection only once.
        /// </summary>
        private int _currentTargetIndex;
        private RunningState _runningState = RunningState.PrepareTargets;

        #endregion


        #region Constructor

        public TargetTacticalCourseMatchViewModel(ITargetMatchTacticalCourse targetMatch)
            : base(targetMatch, GameModeType.TacticalCourse)
        {
            // Copies the hit counts and totals from a stored match into the view model.
            GoodGuyHits = targetMatch.GoodGuyHits;
            BadGuyHits = targetMatch.BadGuyHits;
            TotalBadGuys = targetMatch.TotalBadGuys;
            TotalGoodGuys = targetMatch.TotalGoodGuys;
        }

        public TargetTacticalCourseMatchViewModel(MatchSetupViewModel matchSetupViewModel): base(matchSetupViewModel)
        {
            
        }
        #endregion

        #region Override Methods

        public override TargetMatch GetTargetMatch()
        {
            return new TargetMatchTacticalCourse(this);
        }

        public override void RunMatch()
        {
            while (State == MatchPlayState.Running)
            {
                switch (_runningState)
                {
                    case RunningState.PrepareTargets:

                        foreach (var targetViewModel in TargetViewModelCollection)
                        {
                            // Every target is first set to the same IR-on, LED-off and speaker-off
                            // state. Targets are then activated one by one later.
                            targetViewModel.UpdateState(IRState.On, LEDMode.Off, 0, SpeakerMode.Off, 0, IRState.On, LEDMode.Off, 0, SpeakerMode.Off, 0, uint.MaxValue);
                        }

                        StartMatchTimer();
                        _runningState = RunningState.ActivateNextBadGuy;
                        break;

                    case RunningState.ActivateNextBadGuy:
                        // For example, with types [Good, Bad, Good, Good, Bad], this activates
                        // index 0. ActivateBadGuy then activates index 1, and the second call
                        // activates indexes 2 and 3, leaving _currentTargetIndex at 4.
                        ActivateGoodGuyUntilBadGuyFound();

                        var success = ActivateBadGuy();

                        // No bad target is left in the collection, so the course is over.
                        if (!success)
                        {
                            StopMatch(true);
                            // This break leaves the switch without starting monitoring. The while
                            // condition then sees that the match is no longer running.
                            break;
                        }

                        // Activates the good targets after this bad target, up to the next bad
                        // target. They stay active while the current bad target is being shot.
                        ActivateGoodGuyUntilBadGuyFound();
                        StartMonitorHits();
                        
                        _runningState = RunningState.Shooting;
                        break;

                    case RunningState.Shooting:
                        ProcessHitTargets();
                        TargetHit.WaitOne();
                        ProcessHitTargets();
                        break;
                }
            }
        }

        #endregion

        #region Methods

        private void ProcessHitTargets()
        {
            // Takes only one queued hit per call. Any further hits wait for the next call.
            if (HitTargetViewModels.TryDequeue(out var targetViewModel))
            {
                targetViewModel.UpdateStateToHit();

                switch (targetViewModel.TargetType)
                {
                    case TargetType.Bad:
                        BadGuyHits++;
                        // A bad-target hit does not restart monitoring here, because the
                        // ActivateNextBadGuy state calls StartMonitorHits after activating the
                        // next targets.
                        _runningState = RunningState.ActivateNextBadGuy;
                        break;

                    case TargetType.Good:
                        GoodGuyHits++;
                        // A good-target hit leaves the course where it is and only starts
                        // monitoring again.
                        StartMonitorHits();
                        break;
                }

                targetViewModel.ClearHit();
            }

            // The total is checked after every call, even when no hit was dequeued.
            if (BadGuyHits < TotalBadGuys)
                return;

            StopMatch(true);
        }

        private bool ActivateBadGuy()
        {
            // Skips any good targets at the current position. They were normally already activated
            // by ActivateGoodGuyUntilBadGuyFound.
            while (_currentTargetIndex < TargetViewModelCollection.Length && 
                   TargetViewModelCollection[_currentTargetIndex].TargetType == TargetType.Good)
            {
                _currentTargetIndex++;
            }

            if (_currentTargetIndex >= TargetViewModelCollection.Length)
                return false;

            ActivateCurrentTarget();
            // Advances past the bad target just activated, so the next search starts after it.
            _currentTargetIndex++;

            return true;
        }

        private void ActivateCurrentTarget()
        {
            var targetViewModel = TargetViewModelCollection[_currentTargetIndex];

            switch (targetViewModel.TargetType)
            {
                case TargetType.Bad:
                    // Uses the same per-type LED and speaker settings as the tactical assault
                    // match.
                    targetViewModel.UpdateState(IRState.Off, LEDMode.Pulse, 255, SpeakerMode.Off, 0, IRState.On, LEDMode.Off, 0, SpeakerMode.Sound_200ms_Alarm, 1, uint.MaxValue);
                    break;

                case TargetType.Good:
                    targetViewModel.UpdateState(IRState.Off, LEDMode.Pulse, 255, SpeakerMode.Off, 0, IRState.On, LEDMode.Off, 0, SpeakerMode.Siren, 3, uint.MaxValue);
                    break;
            }
        }

        private void ActivateGoodGuyUntilBadGuyFound()
        {
            // Stops at the first bad target or at the end of the collection, and leaves the index
            // pointing at that bad target.
            while (_currentTargetIndex < TargetViewModelCollection.Length && TargetViewModelCollection[_currentTargetIndex].TargetType == TargetType.Good)
            {
                ActivateCurrentTarget();
                _currentTargetIndex++;
            }
        }

        #endregion


        #region Support Classes / Enumerations

        private enum RunningState
        {
            PrepareTargets,
            ActivateNextBadGuy,
            Shooting
        }

        #endregion

    }
}
