/*
 * Grants the ask-questions-later achievement for a BombsAway match in which the player held the
 * Operator role and made at least five kills.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class SwatAskQuestionsLater : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Only the achievement type and its match-played type follow the session mode. The
        /// category and description stay BombsAway and Swat in every mode.
        /// </summary>
        public SwatAskQuestionsLater (SessionMode sessionMode)
            : base   (
                        sessionMode == SessionMode.Live ? AchievementType.SwatAskQuestionsLater : AchievementType.BombsAwayAskQuestionsLater,
                        AchievementCategoryType.BombsAway,
                        DisplayResources.SwatAskQuestionsLaterDescription,
                        10,
                        sessionMode == SessionMode.Live ? AchievementType.SwatMatchPlayed : AchievementType.BombsAwayMatchPlayed,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // Winning is not required, so an Operator with 5 kills on the losing side qualifies.
            return gameMode == GameModeType.BombsAway && value.RoleType == RoleType.Operator && value.Kills >= 5;
        }
    }
}
