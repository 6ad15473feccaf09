using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;
using TalroDor.Data.Interfaces;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>Represents a ViewModel that processes wired target types.</summary>
    public abstract class BaseTargetTacticalMatchViewModel :
        BaseTargetMatchViewModel,
        ITargetMatchTactical
    {
        /// <summary>Defines the score awarded for every target hit.</summary>
        private const double ScorePerTarget = 10000;

        #region Constructor

        /// <summary>Creates a new instance <see cref="BaseTargetMatchViewModel"/> instance
        /// from a <see cref="ITargetMatch"/> instance.
        /// </summary>
        /// <param name="targetMatch"><see cref="ITargetMatch"/> to get properties from.</param>
        protected BaseTargetTacticalMatchViewModel(ITargetMatch targetMatch) : base(targetMatch) { }

        /// <summary>Creates a new instance <see cref="BaseTargetTacticalMatchViewModel"/>.</summary>
        /// <param name="sessionId"><see cref="BaseTargetMatchViewModel" /> session id.</param>
        /// <param name="playerName"><see cref="BaseTargetMatchViewModel.PlayerName" /> value to set to.</param>
        /// <param name="level"><see cref="BaseTargetMatchViewModel.Level" /> value to set to.</param>
        /// <param name="targets"><see cref="BaseTargetMatchViewModel.Targets" /> value to set to.</param>
        protected BaseTargetTacticalMatchViewModel(short sessionId, string playerName, TargetMatchLevel level, IEnumerable<TargetViewModel> targets) 
            : base(sessionId, playerName, level, targets) { }
        #endregion

        #region TargetGameSettingsProperties

        /// <summary>Gets the <see cref="TargetGameMode"/> of this game.</summary>
        public override TargetGameMode GameMode
        {
            // Every tactical match reports TacticalAssault unless a subclass overrides this.
            get { return TargetGameMode.TacticalAssault; }
        }
        #endregion

        #region ITargetMatchTactical

        /// <summary>Gets or sets the recap of the match.</summary>
        public override string Recap
        {
            get
            {
                // The hostage count is shown only when at least one hostage was hit.
                if (GoodGuyHits > 0)
                    return string.Format("{0}/{1} {2} ({3} {4})", BadGuyHits, TotalBadGuys, DisplayResources.Terrorist, GoodGuyHits, DisplayResources.Hostage);

                return string.Format("{0}/{1} {2}", BadGuyHits, TotalBadGuys, DisplayResources.Terrorist);
            }
        }

        /// <summary>Gets the good guy hits.</summary>
        public int GoodGuyHits
        {
            // The value is stored under the TargetTacticalAssaultMatchViewModel key type.
            get { return GetValue<TargetTacticalAssaultMatchViewModel, int>(c => c.GoodGuyHits); }
            protected set { SetValue<TargetTacticalAssaultMatchViewModel, int>(c => c.GoodGuyHits, value, c => c.Recap); }
        }

        /// <summary>Gets the bad guy hits.</summary>
        public int BadGuyHits
        {
            get { return GetValue<TargetTacticalAssaultMatchViewModel, int>(c => c.BadGuyHits); }
            protected set { SetValue<TargetTacticalAssaultMatchViewModel, int>(c => c.BadGuyHits, value, c => c.Recap); }
        }

        /// <summary>Gets the total bad guys possible to hit.</summary>
        public int TotalBadGuys
        {
            get
            {
                // With live targets the count comes from them, so stored values are used only for
                // loaded matches with no targets.
                if (Targets != null)
                    return Targets.Count(t => t.TargetType == TargetType.BadGuy);
                
                return GetValue<TargetTacticalAssaultMatchViewModel, int>(c => c.TotalBadGuys);
            }
            protected set { SetValue<TargetTacticalAssaultMatchViewModel, int>(c => c.TotalBadGuys, value); }
        }

        /// <summary>Gets the total good guys possible to hit.</summary>
        public int TotalGoodGuys
        {
            get
            {
                if (Targets != null)
                    return Targets.Count(t => t.TargetType == TargetType.GoodGuy);
                
                return GetValue<TargetTacticalAssaultMatchViewModel, int>(c => c.TotalGoodGuys);
            }
            protected set { SetValue<TargetTacticalAssaultMatchViewModel, int>(c => c.TotalGoodGuys, value); }
        }
        #endregion

        #region Score

        /// <summary>Gets a penalty to score when hostages are hit dependent on the <see cref="BaseTargetMatchViewModel.Level" />.</summary>
        private double HostagePenalty
        {
            get
            {
                switch (Level)
                {
                    // Level1 carries no hostage penalty.
                    case TargetMatchLevel.Level1: return 0;
                    case TargetMatchLevel.Level2: return 5000;
                    case TargetMatchLevel.Level3: return 10000;
                    case TargetMatchLevel.Level4: return 15000;
                    case TargetMatchLevel.Level5: return 20000;
                    // An unknown level throws, which CalculateScore and Score pass on to the
                    // caller.
                    default: throw new ArgumentException("Invalid Level");
                }
            }
        }

        /// <summary>Calculates a score for the match.</summary>
        /// <returns>A score.</returns>
        protected override double CalculateScore()
        {
            // If the match completed without all bad guys hit, no score is given.
            if (State == MatchPlayState.Completed && BadGuyHits != TotalBadGuys)
                 return 0;

            // Despite its name, this is the deduction per second of match time.
            const double scorePerGoodGuyPenalty = 100;

            var hostagePenalty = HostagePenalty;

            var totalScorePossibleForAllBadGuys = ScorePerTarget * TotalBadGuys;
            // At this rate 30.5 s costs 3050 points.
            var deductionForSeconds = scorePerGoodGuyPenalty * SpeedSeconds;
            var penaltyForAllHostages = hostagePenalty * GoodGuyHits;

            // Example: 3 bad guys at 10000 each minus 20 s × 100 gives 28000. One hostage at
            // Level3 brings it to 18000.
            var baseScore = totalScorePossibleForAllBadGuys - deductionForSeconds;
            // The score is clamped at zero so long or costly matches never go negative.
            var finalScore = Math.Max(baseScore - penaltyForAllHostages, 0);
            return Math.Round(finalScore, 2);
        }
        #endregion
    }
}
