/*
 * Abstract base for achievements whose completion check also receives a player id along with the
 * value and game mode. The constructor forwards every argument unchanged to Achievement<T>.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public abstract class CollectionAchievement<T> : Achievement<T>
    {
        public abstract bool CheckComplete(T value, GameModeType gameMode, int playerId);

        protected CollectionAchievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, SessionMode sessionMode) : base(type, category, description, score, parentType, sessionMode)
        {
        }
    }
}
