/*
 * Runs and scores one shooting-gallery match: all targets are switched on, then over 20 rounds a
 * random target is lit as good or bad, and a round succeeds when a bad target is hit or a good one
 * is left alone. RunMatch loops while State is Running, going from the TurnOnTargets step to the
 * Shooting step, where each round waits on the TargetHit handle for up to the level's reflex time
 * and falls back to asking the target itself. After the twentieth round it calls StopMatch, and
 * CalculateScore turns the success count and the elapsed time into the score.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Data.Interfaces;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.RS485.Target.Enums;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels
{
    internal class TargetShootingGalleryMatchViewModel : BaseTargetMatchViewModel,
        ITargetMatchShootingGallery
    {
        private enum RunningState
        {
            TurnOnTargets,
            Shooting
        }

        /// <summary>
        /// Pause before each round in milliseconds; level 4 also uses it as its reflex window.
        /// </summary>
        private const int TimeBetweenRounds = 1000;
        private const int TotalRounds = 20;

        /// <summary>
        /// Starts at TurnOnTargets, the enum's default value.
        /// </summary>
        private RunningState _runningState;

        public TargetShootingGalleryMatchViewModel(ITargetMatchShootingGallery targetMatch)
            : base(targetMatch)
        {
            // Restores the success count from a stored match so Recap and the score can be
            // rebuilt.
            SuccessfulRounds = targetMatch.SuccessfulRounds;
        }

        public TargetShootingGalleryMatchViewModel(short sessionId, string playerName, TargetMatchLevel level,
            IEnumerable<TargetViewModel> targets)
            : base(sessionId, playerName, level, targets)
        {
        }

        public override TargetGameMode GameMode
        {
            get { return TargetGameMode.ShootingGallery; }
        }

        public override string GameName
        {
            get { return "Shooting Gallery"; }
        }

        private int AllowedReflexTime
        {
            get { return GetAllowedReflexTime(Level); }
        }

        public override string Recap
        {
            // For example 15 successes read as "15/20" followed by the rounds-completed text.
            get { return string.Format("{0}/{1} {2}", SuccessfulRounds, TotalRounds, DisplayResources.RoundsCompleted); }
        }

        public int SuccessfulRounds
        {
            get { return GetValue<TargetShootingGalleryMatchViewModel, int>(c => c.SuccessfulRounds); }
            // Setting the count also notifies Recap, which is built from it.
            private set { SetValue<TargetShootingGalleryMatchViewModel, int>(c => c.SuccessfulRounds, value, x => x.Recap); }
        }

        protected override double CalculateScore()
        {
            // A match with no successful rounds scores 0 instead of going through the formula.
            if (SuccessfulRounds == 0)
                return 0;

            // When there is a tie it goes to speed
            double totalMissedRounds = TotalRounds - SuccessfulRounds;
            // With 15 successes and a LevelBonus of 5, the missed-round penalty is 5 × 2500 / 5 =
            // 2500; a higher LevelBonus shrinks it.
            double avgMissedRoundsBonus = totalMissedRounds * 2500 / LevelBonus;
            // Time beyond 20 seconds costs 1000 points per second and time under it adds points:
            // 25 seconds gives a penalty of 5000.
            double speedBonus = ((SpeedSeconds * 1000d) - 20000);

            // Continuing the example, 100000 − 2500 − 5000 = 92500.
            double score = 100000 - avgMissedRoundsBonus - speedBonus;
            return Math.Round(score, 2);
        }

        private int GetAllowedReflexTime(TargetMatchLevel level)
        {
            // Reflex window in milliseconds, shrinking as the level rises; any other level throws.
            switch (level)
            {
                case TargetMatchLevel.Level1:
                    return 2500;
                case TargetMatchLevel.Level2:
                    return 2000;
                case TargetMatchLevel.Level3:
                    return 1500;
                case TargetMatchLevel.Level4:
                    return TimeBetweenRounds;
                case TargetMatchLevel.Level5:
                    return 600;
                default:
                    throw new ArgumentException("Invalid Level");
            }
        }

        public override void RunMatch()
        {
            var shootTargetSuccess = 0;
            while (State == MatchPlayState.Running)
            {
                switch (_runningState)
                {
                    case RunningState.TurnOnTargets:
                        foreach (TargetViewModel targetViewModel in Targets)
                        {
                            targetViewModel.UpdateState(IRState.Enabled1, LEDMode.FadeOn, 0, SpeakerMode.Off, 0, IRState.Enabled1, LEDMode.FadeOn, 0, SpeakerMode.Off, 0, uint.MaxValue);
                        }
                        _runningState = RunningState.Shooting;
                        // The match timer starts only after every target has been switched on.
                        StartMatchTimer();

                        break;
                    case RunningState.Shooting:
                        // Counts each round started, hit or not; it drives the stop check at the
                        // end of the round.
                        shootTargetSuccess += 1;
                        Thread.Sleep(TimeBetweenRounds);

                        // Any target may be drawn, including the same one in consecutive rounds.
                        var targetIndex = MatchRandomizer.Next(0, Targets.Count);
                        TargetViewModel target = Targets[targetIndex];
                        // Good and bad targets differ only in the speaker sound; other target
                        // types get no update this round.
                        switch (target.TargetType)
                        {
                            case TargetType.GoodGuy:

                                target.UpdateState(IRState.Enabled2, LEDMode.Chase3, 3, default(SpeakerMode), 0, IRState.Enabled1, LEDMode.FadeOn, 0, SpeakerMode.Goodguy1, 1, (uint)AllowedReflexTime);
                                break;
                            case TargetType.BadGuy:
                                target.UpdateState(IRState.Enabled2, LEDMode.Chase3, 3, default(SpeakerMode), 0, IRState.Enabled1, LEDMode.FadeOn, 0, SpeakerMode.Attack1, 1, (uint)AllowedReflexTime);
                                break;
                        }

                        StartMonitorHits();

                        // A hit counts only if the signal arrives within the reflex window and the
                        // last hit target is this one; a hit on another target does not count.
                        bool hit = TargetHit.WaitOne(AllowedReflexTime) && LastHitTarget == target;

                        target.MonitorHitState = false;

                        StopMonitorHits();

                        // When no matching signal arrived, the target itself is asked whether it
                        // was hit.
                        if (hit == false)
                            hit = target.IsHit();

                        // If the match was stopped meanwhile, the round is not scored and the loop
                        // condition ends the run.
                        if (State == MatchPlayState.Completed)
                            continue;

                        // Hitting a bad target or sparing a good one both count as success;
                        // hitting a good target or missing a bad one does not.
                        if (hit && target.TargetType == TargetType.BadGuy)
                        {
                            target.UpdateStateToHit();
                            SuccessfulRounds += 1;
                        }
                        else if (!hit && target.TargetType == TargetType.GoodGuy)
                            SuccessfulRounds += 1;

                        // The run ends after TotalRounds rounds, however many succeeded.
                        if (shootTargetSuccess >= TotalRounds)
                            StopMatch();

                        // Cleared so a stale hit cannot match the next round's target.
                        LastHitTarget = null;
                        break;
                }
            }
        }
    }
}
