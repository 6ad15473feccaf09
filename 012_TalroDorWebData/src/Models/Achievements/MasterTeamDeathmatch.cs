/*
 * Builds a 50-point master achievement with a fixed team-deathmatch category. A Tactical session
 * selects the MasterTeamDm type and the deathmatch description with an Unknown parent. Every other
 * mode selects MasterCombatSurvival with the team-combat description, nested under
 * MasterTacticalAcumen.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using System.Collections.Generic;

    using Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;
    using PelbeNo.Common.Models;

    public class MasterTeamDeathmatch : MasterAchievement
    {
        /// <summary>
        /// Sub-achievements pass straight through to the base along with the session mode.
        /// </summary>
        public MasterTeamDeathmatch(
            IEnumerable<IAchievement> subAchievements,
            SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Tactical ? 
                    AchievementType.MasterTeamDm :
                    AchievementType.MasterCombatSurvival,
                AchievementCategoryType.MasterTeamDeathmatch,
                sessionMode == SessionMode.Tactical ?
                    DisplayResources.MasterTeamDeathmatchDescription :
                    DisplayResources.MasterTeamCombatDescription,
                50,
                sessionMode == SessionMode.Tactical ? AchievementType.Unknown : AchievementType.MasterTacticalAcumen,
                subAchievements,
                sessionMode)
        {
        }
    }
}
