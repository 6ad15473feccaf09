/*
 * Accumulates one player's match score from hit events and derives the end-of-match total. AddHit
 * adds points chosen by hit location and game mode. On a kill it also adds a base award and, in
 * Strategy and Competitive matches, a bonus from the shared StreakValue. AddWasHit with a kill
 * resets that streak. Two per-match counters cap how many flag and target hits earn points in some
 * modes. GetFinalPlayerScore passes this model and the winner flag to FinalPlayerScore.Factory.
 */
using System;
using PelbeNo.Common;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class PlayerScoreModel
    {
        private readonly decimal _experienceMultiplier;
        private readonly GameModeType _gameModeType;
        private readonly MatchType _matchType;
        private readonly StreakValue _streakValue = new StreakValue();

        /// <summary>
        /// Every FlagHit and TargetHit is counted, whatever the mode, so the capped modes stop
        /// scoring after the 10th flag hit or the 35th target hit.
        /// </summary>
        private int _countDominationMatchEventHits;
        private int _countTargetMatchEventHits;

        public PlayerScoreModel(GameModeType gameModeType, MatchType matchType, decimal experienceMultiplier)
        {
            _gameModeType = gameModeType;
            _experienceMultiplier = experienceMultiplier;
            _matchType = matchType;
        }

        public int CurrentScore
        {
            get;
            private set;
        }

        public int CurrentTotalScore
        {
            get
            {
                // A fixed completion award, so a CurrentScore of 120 reports a total of 170.
                const int gameCompletedAward = 50;

                return CurrentScore + gameCompletedAward;
            }
        }

        public decimal ExperienceMultiplier => _experienceMultiplier;

        public MatchType MatchType => _matchType;

        private bool IsKillStreakEnabled => MatchType.Strategy.Equals(_matchType) || MatchType.Competitive.Equals(_matchType);

        public void AddHit(DeviceHitLocation deviceHitLocation, bool wasKilled = false)
        {
            CurrentScore += GetHitLocationScore(deviceHitLocation);

            if (wasKilled)
                CurrentScore += GetTotalKillScore();
        }
        /// <summary>
        /// Only a death affects scoring here: it clears the current streak, while StreakValue keeps
        /// its recorded largest value.
        /// </summary>
        public void AddWasHit(bool wasKilled = false)
        {
            if (wasKilled)
                _streakValue.Reset();
        }

        public FinalPlayerScore GetFinalPlayerScore(bool winner)
        {
            return FinalPlayerScore.Factory(this, winner);
        }

        /// <summary>
        /// Any other location scores 1 point, and so does a TargetHit in a mode with no case below,
        /// which breaks out of the switch.
        /// </summary>
        private int GetHitLocationScore(DeviceHitLocation deviceHitLocation)
        {
            switch (deviceHitLocation)
            {
                case DeviceHitLocation.Headshot:
                    return 3;

                case DeviceHitLocation.FlagHit:
                    // The counter is raised before the comparison, so flag hits 1 to 10 score and
                    // the 11th (count 11 > 10) scores 0.
                    _countDominationMatchEventHits++;

                    switch (_gameModeType)
                    {
                        case GameModeType.CTF:
                            return _countDominationMatchEventHits > 10 ? 0 : 35;

                        case GameModeType.KOTH:
                            return _countDominationMatchEventHits > 10 ? 0 : 50;

                        case GameModeType.KOTH_TwoZoneSafe:
                            return 25;

                        case GameModeType.DeathRun:
                            return 500;

                        case GameModeType.KOTH_TwoZonesAlternating:
                            return _countDominationMatchEventHits > 10 ? 0 : 50;

                        default:
                            return 0;
                    }

                case DeviceHitLocation.TargetHit:
                    _countTargetMatchEventHits++;

                    switch (_gameModeType)
                    {
                        case GameModeType.KOTH_TwoZoneSafe:
                            return 25;

                        case GameModeType.TargetPractice:
                            return _countTargetMatchEventHits > 35 ? 0 : 10;
                    }

                    break;
            }

            return 1;
        }

        /// <summary>
        /// The streak is incremented before it is checked. Kills 1 and 2 earn nothing, the 3rd
        /// earns 3 × (3 − 2) = 3 and the 4th earns 6. From the 32nd kill on, the bonus stays at 3 ×
        /// 30 = 90.
        /// </summary>
        private int GetKillStreakScore()
        {
            _streakValue.Increment();

            return _streakValue.HasStreakStarted() ? 3 * _streakValue.BonusStreak : 0;
        }

        private int GetTotalKillScore()
        {
            // Each kill earns 10. Outside Strategy and Competitive matches the streak is never
            // incremented.
            return IsKillStreakEnabled == false ? 10 : 10 + GetKillStreakScore();
        }
    }
}
