/*
 * Completes a StandardScore Borg achievement when a human team player reaches thirty kills in a
 * Borg match; the session mode picks both the achievement type and the parent type.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BorgAssimilation : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Tactical selects the Tactical type and parent, and every other session mode selects the
        /// Virtual pair, so both variants share this one check.
        /// </summary>
        public BorgAssimilation(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical
                       ? AchievementType.BorgAssimilationTactical
                       : AchievementType.BorgAssimilationVirtual,
                   AchievementCategoryType.Borg,
                   DisplayResources.BorgAssimilationDescription,
                   StandardScore,
                   sessionMode == SessionMode.Tactical
                       ? AchievementType.BorgBorgTactical
                       : AchievementType.BorgBorgVirtual,
                   sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Borg)
            {
                return false;
            }
            // This counts total kills: 30 passes and 29 fails, and the match result is not
            // consulted.
            return value.RoleType == RoleType.HumanTeam && value.Kills >= 30;
        }
    }
}
