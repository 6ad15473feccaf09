/*
 * Awards a Borg achievement to any player whose side won a Borg match. Tactical session mode picks
 * the Tactical type and Tactical parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BorgVictory : MatchPlayerAchievementBase
    {
        public BorgVictory(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.BorgVictoryTactical : AchievementType.BorgVictory, AchievementCategoryType.Borg, DisplayResources.BorgVictoryDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.BorgTactical : AchievementType.Borg, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Borg)
                return false;

            // Winner alone decides the result, with no role or stat requirement.
            return matchPlayer.Winner;
        }
    }
}
