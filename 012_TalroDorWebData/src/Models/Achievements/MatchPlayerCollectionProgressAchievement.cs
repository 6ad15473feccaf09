/*
 * Serves as the base for progress achievements measured over a sequence of MatchPlayer records. It
 * forwards the min and max bounds to ProgressAchievement and offers subclasses a shared counting
 * helper.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using System.Collections.Generic;
    using System.Linq;

    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;

    public abstract class MatchPlayerCollectionProgressAchievement : ProgressAchievement<IEnumerable<MatchPlayer>>
    {
        protected MatchPlayerCollectionProgressAchievement(
            AchievementType type, 
            AchievementCategoryType category, 
            string description, 
            int score,
            AchievementType? parentType,
            int minValue,
            int maxValue,
            SessionMode sessionMode)
            : base(type, category, description, score, parentType, minValue, maxValue, sessionMode)
        {
        }

        /// <summary>
        /// Counts records whose match was played in the given game mode and that the player won.
        /// For example, three records (two won in that mode, one won in another) yield 2, and an
        /// empty sequence yields 0.
        /// </summary>
        protected int CountWinnerOfGameModeType(IEnumerable<MatchPlayer> matchPlayers, GameModeType gameModeType)
        {
            return matchPlayers.Count(
                x => gameModeType.Equals(x.MatchTeam.Match.GameModeType)
                     && x.Winner);
        }
    }
}
