/*
 * Two progress-tracking achievement bases that each hold a range and a current value: one builds
 * on the standard single-value achievement and the other on the collection achievement. Subclasses
 * implement ApplyProgress to turn their input into CurrentValue. MinValue and MaxValue are set at
 * construction.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public abstract class ProgressAchievement<T>
        : StandardAchievement<T>, IProgressAchievement
    {
        private int _currentValue;
        
        public abstract void ApplyProgress(T currentValue);
        
        protected ProgressAchievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, int minValue, int maxValue, SessionMode sessionMode)
            : base(type, category, description, score, parentType, sessionMode)
        {
            MinValue = minValue;

            MaxValue = maxValue;
        }

        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        public int CurrentValue
        {
            get { return _currentValue; }
            // Clamps into [MinValue, MaxValue]: with a range of 0..10, assigning 14 stores 10 and
            // assigning -3 stores 0. If MaxValue were below MinValue, MinValue would always win.
            set { _currentValue = Math.Max(MinValue, Math.Min(MaxValue, value)); }
        }
    }

    public abstract class ProgressCollectionAchievement<T>
      : CollectionAchievement<T>, IProgressAchievement
    {
        public abstract void ApplyProgress(T currentValue);

        protected ProgressCollectionAchievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, int minValue, int maxValue, SessionMode sessionMode)
            : base(type, category, description, score, parentType, sessionMode)
        {
            MinValue = minValue;

            MaxValue = maxValue;
        }

        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        /// <summary>
        /// Unlike the standard variant, this value is stored exactly as assigned, with no clamping
        /// to the range.
        /// </summary>
        public int CurrentValue { get; set; }
    }
}
