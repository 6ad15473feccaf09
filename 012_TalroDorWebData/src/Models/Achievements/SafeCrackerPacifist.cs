/*
 * Completes for a SafeCracker winner who recorded zero kills; any other game mode returns false
 * before the player is inspected.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SafeCrackerPacifist : MatchPlayerAchievementBase
    {
        public SafeCrackerPacifist(SessionMode sessionMode)
            : base(AchievementType.SafeCrackerPacifist, AchievementCategoryType.SafeCracker, DisplayResources.SafeCrackerPacifistDescription,
            10, AchievementType.GameModeMatch, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            if (mode != GameModeType.SafeCracker)
                return false;

            // Deaths are not checked, so a winner who died but never killed still qualifies.
            return matchPlayer.Winner && matchPlayer.Kills == 0;
        }
    }
}
