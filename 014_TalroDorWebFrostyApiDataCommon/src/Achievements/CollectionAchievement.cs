/*
 * Abstract base for achievements judged from a value of type T. It adds a CheckComplete overload
 * that also takes a player id, and its constructor forwards all settings unchanged to
 * Achievement<T>.
 */
using PelbeNo.Common;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public abstract class CollectionAchievement<T> : Achievement<T>
    {
        public abstract bool CheckComplete(T value, GameModeType gameMode, int playerId);

        protected CollectionAchievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType,
                              SessionMode sessionMode) : base(type, category, description, score, parentType, sessionMode)
        {
        }
    }
}
