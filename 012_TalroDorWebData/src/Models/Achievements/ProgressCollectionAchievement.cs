/*
 * Adds progress tracking to CollectionAchievement. The constructor stores the bounds it is given,
 * and subclasses implement ApplyProgress to set CurrentValue from their input.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;

    public abstract class ProgressCollectionAchievement<T> : CollectionAchievement<T>, IProgressAchievement
    {
        protected ProgressCollectionAchievement(
            AchievementType type,
            AchievementCategoryType category,
            string description,
            int score,
            AchievementType? parentType, 
            int minValue,
            int maxValue,
            SessionMode sessionMode)
            : base(type, category, description, score, parentType, sessionMode)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public int MinValue { get; set; }
        
        public int MaxValue { get; set; }
        
        /// <summary>
        /// Starts at 0, the int default, until ApplyProgress or a caller assigns it; nothing here
        /// clamps it to MinValue or MaxValue.
        /// </summary>
        public int CurrentValue { get; set; }

        public abstract void ApplyProgress(T currentValue);
    }
}
