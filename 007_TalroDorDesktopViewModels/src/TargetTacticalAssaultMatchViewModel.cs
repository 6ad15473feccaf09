/*
 * Runs a tactical match in which every target is armed at once, as either a bad or a good target,
 * and the match ends when the bad-target hits reach TotalBadGuys. RunMatch arms the targets in a
 * single pass, starts hit monitoring and the timer, then loops in Shooting. In that loop,
 * ProcessHitTargets drains the queue of hit targets and counts them by type. Good-target hits are
 * counted but never end the match.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Data.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.RS485.Target.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public class TargetTacticalAssaultMatchViewModel : BaseTargetTacticalMatchViewModel, ITargetMatchTacticalAssault
    {
        #region Fields

        /// <summary>
        /// Moves from TurnOnTargets to Shooting only once. After that, the loop stays in Shooting
        /// until StopMatch changes State.
        /// </summary>
        private RunningState _runningState = RunningState.TurnOnTargets;

        #endregion


        #region Constructor

        public TargetTacticalAssaultMatchViewModel(ITargetMatchTacticalAssault targetMatch)
            : base(targetMatch, GameModeType.TacticalAssault)
        {
            // Copies the hit counts and totals from a stored match into the view model.
            GoodGuyHits = targetMatch.GoodGuyHits;
            BadGuyHits = targetMatch.BadGuyHits;
            TotalBadGuys = targetMatch.TotalBadGuys;
            TotalGoodGuys = targetMatch.TotalGoodGuys;
        }

        public TargetTacticalAssaultMatchViewModel(MatchSetupViewModel matchSetupViewModel): base(matchSetupViewModel)
        {
            
        }

        #endregion

        #region Override Methods

        public override TargetMatch GetTargetMatch()
        {
            return new TargetMatchTacticalAssault(this);
        }

        public override void RunMatch()
        {
            while (State == MatchPlayState.Running)
            {
                switch (_runningState)
                {
                    case RunningState.TurnOnTargets:

                        foreach (var targetViewModel in TargetViewModelCollection)
                        {
                            switch (targetViewModel.TargetType)
                            {
                                case TargetType.Bad:
                                    // Bad and good targets get the same LED setting but different
                                    // speaker settings and repeat counts. A target of any other
                                    // type is left unchanged.
                                    targetViewModel.UpdateState(IRState.Off, LEDMode.Pulse, 255, SpeakerMode.Off, 0, IRState.On, LEDMode.Off, 0, SpeakerMode.Sound_200ms_Alarm, 1, uint.MaxValue);
                                    break;

                                case TargetType.Good:
                                    targetViewModel.UpdateState(IRState.Off, LEDMode.Pulse, 255, SpeakerMode.Off, 0, IRState.On, LEDMode.Off, 0, SpeakerMode.Siren, 3, uint.MaxValue);
                                    break;
                            }
                        }

                        // Monitoring is started before the timer, so hits are collected from the
                        // moment timing begins.
                        StartMonitorHits();
                        StartMatchTimer();

                        _runningState = RunningState.Shooting;
                        break;

                    case RunningState.Shooting:
                        // The queue is drained before waiting as well as after, so hits that were
                        // queued while the previous batch was processed are handled without
                        // waiting for another signal.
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
            // Empties the whole queue in one call, so several hits that arrive together are all
            // counted.
            while (HitTargetViewModels.TryDequeue(out var targetViewModel))
            {
                targetViewModel.UpdateStateToHit();

                switch (targetViewModel.TargetType)
                {
                    case TargetType.Bad:
                        // Hits are counted per target type. A type other than Bad or Good is
                        // marked hit and cleared but not counted.
                        BadGuyHits++;
                        break;

                    case TargetType.Good:
                        GoodGuyHits++;
                        break;
                }

                targetViewModel.ClearHit();
            }

            // Uses >= rather than ==, so the match also ends if the count passes the total. With
            // TotalBadGuys at 0, the first call already stops the match.
            if (BadGuyHits >= TotalBadGuys)
            {
                StopMatch(true);
            }
            else
            {
                // Monitoring is started again after every batch, so the next hit can be detected.
                StartMonitorHits();
            }
        }

        #endregion


        #region Support Classes / Enumerations

        private enum RunningState
        {
            TurnOnTargets,
            Shooting
        }

        #endregion

    }
}
