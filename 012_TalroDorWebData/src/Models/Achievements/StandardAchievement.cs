/*
 * Base for achievements judged from a single value of type T. Subclasses implement CheckComplete,
 * which receives the value and the game mode and returns whether the achievement is earned.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public abstract class StandardAchievement<T> : Achievement<T>
    {
        public abstract bool CheckComplete(T value, GameModeType gameMode);

        protected StandardAchievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, SessionMode sessionMode)
            : base(type, category, description, score, parentType, sessionMode)
        { }
    }
}
