/*
 * Runs a shooting gallery match of 20 timed rounds. In each round one random target is lit, and
 * the player earns the round by hitting a positive target or by leaving a negative target alone
 * within a window set by the level. RunMatch loops while State is InProgress. Its first pass turns
 * every target on and starts the match timer, and each later pass plays one round. After the
 * twentieth round it calls StopMatch(true). SuccessfulRounds feeds Recap and CalculateScore, and
 * GetTargetMatch packages the view model as a stored entity.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Common.Enums;
using PelbeNo.IO.Ports.RS485.Target.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Extensions;
using TalroDor.Data.Interfaces;
using TalroDor.Data;
using PelbeNo.Common.Enums;
using TalroDor.Common.Interfaces;

namespace TalroDor.Desktop.ViewModels
{

    public class TargetShootingGalleryMatchViewModel 
        : BaseTargetMatchViewModel
        , ITargetMatchShootingGallery
        , ITargetMatch
    {
        #region Constructor

        /// <summary>
        /// Rebuilds from a stored match. _delay stays 0 on this path, and SuccessfulRounds is taken
        /// from the record.
        /// </summary>
        public TargetShootingGalleryMatchViewModel(ITargetMatchShootingGallery targetMatch)
            : base(targetMatch, GameModeType.MasteryRangeTargetShootingGallery)
        {
            SuccessfulRounds = targetMatch.SuccessfulRounds;
        }

        /// <summary>
        /// Field initializers run before the base constructor, so the delay table already exists
        /// when this body reads it with the Level. A level missing from the table throws
        /// KeyNotFoundException.
        /// </summary>
        public TargetShootingGalleryMatchViewModel(MatchSetupViewModel matchSetupViewModel) : base(
            matchSetupViewModel)
        {
            _delay = _targetMatchLevelDelay[Level];
        }

        #endregion

        #region Members

        private const int TimeBetweenRounds = 1000;
        private const int TotalRounds = 20;
        private readonly int _delay;

        private RunningState _runningState = RunningState.TurnOnTargets;

        /// <summary>
        /// The number of milliseconds a target stays live at each level; higher levels are shorter.
        /// For example, Level3 gives 1500 ms to wait for a hit, and the same value is passed as the
        /// state duration.
        /// </summary>
        private readonly Dictionary<TargetMatchLevel, int> _targetMatchLevelDelay = new Dictionary<TargetMatchLevel, int>
        {
            { TargetMatchLevel.Level1, 2500 },
            { TargetMatchLevel.Level2, 2000 },
            { TargetMatchLevel.Level3, 1500 },
            { TargetMatchLevel.Level4, 1000 },
            { TargetMatchLevel.Level5, 600 }
        };

        /// <summary>
        /// TurnOnTargets runs once at the start, and Shooting then repeats for every round.
        /// </summary>
        private enum RunningState { TurnOnTargets, Shooting}


        #endregion
        #region Inherited Methods

        /// <summary>
        /// For example, 14 earned rounds gives "14/20" followed by the localized label.
        /// </summary>
        public override string Recap => $"{SuccessfulRounds}/{TotalRounds} {DisplayResources.RoundsCompleted}";
        public int SuccessfulRounds
        {
            get { return GetValue<TargetShootingGalleryMatchViewModel, int>(c => c.SuccessfulRounds); }
            // Passing Recap to SetValue raises its change as well, because Recap is derived from
            // this count.
            private set { SetValue<TargetShootingGalleryMatchViewModel, int>(c => c.SuccessfulRounds, value,c =>c.Recap); }
        }

        public override TargetMatch GetTargetMatch()
        {
            return new TargetMatchShootingGallery(this);
        }

        public override void RunMatch()
        {
            // Counts every round played, missed ones included, and ends the match once it reaches
            // TotalRounds.
            int rounds = 0;
            while (State == MatchPlayState.InProgress)
            {
                switch (_runningState)
                {
                    case RunningState.TurnOnTargets:
                        foreach (var targetViewModel in TargetViewModelCollection)
                        {
                            targetViewModel.UpdateState(
                                IRState.ToggleOn, LEDMode.Solid,0,
                                SpeakerMode.Disabled,0,
                                IRState.ToggleOn,LEDMode.Solid,0,
                                SpeakerMode.Disabled,0, uint.MaxValue);
                        }

                        _runningState = RunningState.Shooting;
                        StartMatchTimer();
                        break;
                    case RunningState.Shooting:
                        rounds++;
                       // Waits one second before each target is picked.
                       Thread.Sleep(TimeBetweenRounds);
                        var target = TargetViewModelCollection.RandomTargetViewModel();
                        switch (target.TargetType)
                        {
                            case TargetType.Negative:
                                target.UpdateState(
                                    IRState.PulseFiveHertz, LEDMode.Flash,  3,
                                    SpeakerMode.NoChange, 0, 
                                    IRState.ToggleOn, LEDMode.Solid, 0,
                                    SpeakerMode.OneSecondBeep, 1,
                                    (uint)_delay);
                                break;
                            case TargetType.Positive:
                                target.UpdateState(
                                    IRState.PulseFiveHertz, LEDMode.Flash,  3,
                                    SpeakerMode.NoChange, 0, 
                                    IRState.ToggleOn, LEDMode.Solid, 0,
                                    SpeakerMode.BellPatternOne, 1,
                                    (uint)_delay);
                                break;
                        }

                        StartMonitorHits();
                        // A round counts as a hit only when TargetHit is signalled within the
                        // window and the last target hit is this one. A hit on a different target
                        // counts as a miss, and after a miss the target itself is still asked.
                        var isHit = TargetHit.WaitOne(_delay) 
                                    && GetLastHitTarget() == target;

                        target.MonitorHitState = false;
                        StopMonitorHits();

                        if (!isHit)
                        {
                            isHit = target.IsHit();
                        }


                        // If the match completed during the round, that round is not scored, and
                        // the loop condition then ends the run.
                        if (State == MatchPlayState.Completed) break;
                        // A positive target that is hit earns the round and shows its hit state. A
                        // negative target that is left alone also earns it. A missed positive
                        // target or a hit negative target earns nothing.
                        if (isHit && target.TargetType == TargetType.Positive)
                        {
                            target.UpdateStateToHit();
                            SuccessfulRounds++;
                        }
                        else if (!isHit && target.TargetType == TargetType.Negative)
                        {
                            SuccessfulRounds++;
                        }
                        
                        if (rounds >= TotalRounds)
                        {
                            StopMatch(true);
                        }
                        break;
                }
            }
        }



        /// <summary>
        /// Zero successful rounds scores 0. With 18 rounds, a LevelBonus of 2 and a time of 25
        /// seconds: penalty = 2*2500/2 = 2500, seconds = 25000-20000 = 5000, and the score is
        /// 100000-2500-5000 = 92500. A time under 20 seconds makes the seconds term negative and
        /// raises the score.
        /// </summary>
        protected override double CalculateScore()
        {
            if(SuccessfulRounds == 0) return 0;
            double difference = TotalRounds - SuccessfulRounds;
            var penalty = difference*2500/LevelBonus;
            var seconds = (SpeedSeconds*1000) - 20000;
            var score = 100000 - penalty - seconds;
            return Math.Round(score, 2);
        }


        #endregion

    }
}
