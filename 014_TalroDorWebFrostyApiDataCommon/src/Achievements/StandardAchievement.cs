/*
 * Generic base that passes every constructor argument unchanged to Achievement<T> and requires
 * subclasses to decide completion from one value of type T and a game mode.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public abstract class StandardAchievement<T> : Achievement<T>
    {
        protected StandardAchievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, SessionMode sessionMode) : base(type, category, description, score, parentType, sessionMode)
        {
        }

        public abstract bool CheckComplete(T value, GameModeType gameMode);
    }
}
