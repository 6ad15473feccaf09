/*
 * Scores the tactical game modes: each bad guy target is worth a fixed amount, time costs points
 * per second, and hitting good guys (hostages) costs a penalty that depends on the level. The
 * Recap text summarizes bad guy hits against the total plus any hostage hits. The target totals
 * are counted from the live target collection when it exists, and otherwise come from stored
 * values.
 */
using System;
using System.Linq;
using TalroDor.Common.Enums;
using TalroDor.Common.Interfaces;
using TalroDor.Data.Interfaces;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Desktop.ViewModels
{
    public abstract class BaseTargetTacticalMatchViewModel : BaseTargetMatchViewModel, ITargetMatchTactical
    {
        private const Double ScorePerTarget = 10000;
        private const Double PenaltyPerSecond = 100;
        protected override Double CalculateScore()
        {
            // A completed match that missed any bad guy scores 0; while the match is running, the
            // partial formula is shown instead.
            if (State == MatchPlayState.CompleteCorrect && !(BadGuyHits == TotalBadGuys))
            {
                return 0;
            }

            // Example: 5 bad guys in 12.5 s give 50000 minus 1250, which is 48750; on Medium, one
            // hostage hit takes it to 43750. The result never goes below 0 and is rounded to 2
            // decimals.
            var score = ScorePerTarget * TotalBadGuys - PenaltyPerSecond * SpeedSeconds;

            var hostagePenalties = HostagePenalty * GoodGuyHits;

            var final = Math.Max(score - hostagePenalties, 0);

            return Math.Round(final, 2);
        }

        protected BaseTargetTacticalMatchViewModel(ITargetMatch targetMatch, GameModeType gameModeType)
            : base(targetMatch, gameModeType)
        {}

        protected BaseTargetTacticalMatchViewModel(MatchSetupViewModel matchSetupViewModel)
            : base(matchSetupViewModel)
        {}

        #region Override - Methods - Properties

        public override String Recap 
        {
            get
            {
                // For 3 of 5 bad guys with 1 hostage hit, the recap is "3/5 (1 " followed by the
                // hostage resource text and ")"; with no hostage hits, the bracket is left out.
                var hostages = GoodGuyHits > 0 ? String.Format(" ({0} {1})", GoodGuyHits, DisplayResources.Hostage) : String.Empty;

                var total = String.Join("", BadGuyHits, "/", TotalBadGuys, hostages);

                return total;
            }
        }

        #endregion

        #region Interface - ITargetMatchTactical

        public Int32 GoodGuyHits 
        {
            get
            {
                return GetValue<TargetTacticalAssaultMatchViewModel, Int32>(c => c.GoodGuyHits);
            }
            protected set
            {
                SetValue<TargetTacticalAssaultMatchViewModel, Int32>(c => c.GoodGuyHits, value, c => c.Recap);
            }
        }

        public Int32 BadGuyHits 
        {
            get { return GetValue<TargetTacticalAssaultMatchViewModel, Int32>(c => c.BadGuyHits); }
            protected set
            {
                SetValue<TargetTacticalAssaultMatchViewModel, Int32>(c => c.BadGuyHits, value, c => c.Recap);
            }
        }

        public Int32 TotalBadGuys 
        {
            get
            {
                // A match loaded from storage has no target collection, so it falls back to the
                // stored total.
                return TargetViewModelCollection?.Count(x => x.TargetType == TargetType.BadGuy) ?? GetValue<TargetTacticalAssaultMatchViewModel, Int32>(c => c.TotalBadGuys);
            }
            protected set
            {
                SetValue<TargetTacticalAssaultMatchViewModel, Int32>(c => c.TotalBadGuys, value);
            }
        }

        public Int32 TotalGoodGuys
        {
            get
            {
                return TargetViewModelCollection?.Count(x => x.TargetType == TargetType.GoodGuy) ?? GetValue<TargetTacticalAssaultMatchViewModel, Int32>(c => c.TotalGoodGuys);
            }
            protected set
            {
                SetValue<TargetTacticalAssaultMatchViewModel, Int32>(c => c.TotalGoodGuys, value);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Penalty per hostage hit rises with the level: 0 on Easy, up to 20000 on Extreme. Any
        /// other level throws.
        /// </summary>
        private Double HostagePenalty 
        {
            get
            {
                switch (Level)
                {
                    case TargetMatchLevel.Easy:
                        return 0;
                    case TargetMatchLevel.Medium:
                        return 5000;
                    case TargetMatchLevel.Hard:
                        return ScorePerTarget;
                    case TargetMatchLevel.Insane:
                        return 15000;
                    case TargetMatchLevel.Extreme:
                        return 20000;
                    default:
                        throw new ArgumentException("Invalid Level");
                }
            }
        }

        #endregion
    }
}
