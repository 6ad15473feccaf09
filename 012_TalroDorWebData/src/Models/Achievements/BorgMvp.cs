/*
 * Completes a StandardScore Borg achievement when the player finishes as top player in a Borg
 * match, with the tactical or virtual type and parent chosen from the session mode.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BorgMvp : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Tactical maps to the Tactical pair, and every other session mode maps to the Virtual
        /// pair.
        /// </summary>
        public BorgMvp(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical
                       ? AchievementType.BorgMvpTactical
                       : AchievementType.BorgMvpVirtual,
                   AchievementCategoryType.Borg,
                   DisplayResources.BorgMvpDescription,
                   StandardScore,
                   sessionMode == SessionMode.Tactical
                       ? AchievementType.BorgBorgTactical
                       : AchievementType.BorgBorgVirtual,
                   sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // Role and win are not checked, so only the mode and the top-player flag decide.
            return gameMode == GameModeType.Borg
                   && value.TopPlayerFinish;
        }
    }
}
