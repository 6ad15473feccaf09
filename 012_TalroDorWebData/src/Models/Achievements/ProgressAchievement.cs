/*
 * Base for achievements with a numeric progress range: subclasses implement ApplyProgress to
 * derive CurrentValue from their input type T, and the setter keeps the value within MinValue and
 * MaxValue.
 */
using System;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public abstract class ProgressAchievement<T> : StandardAchievement<T>, IProgressAchievement
    {
        private int _currentValue;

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
            get
            {
                return _currentValue;
            }

            set
            {
                // With range 0 to 10, setting 12 stores 10 and -3 stores 0. The bounds are read
                // only when setting, so changing them later does not re-clamp the stored value.
                _currentValue = Math.Max(MinValue, Math.Min(MaxValue, value));
            }
        }

        public abstract void ApplyProgress(T currentValue);
    }
}
