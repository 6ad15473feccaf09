/*
 * Builds a 50-point master achievement whose category and description stay fixed while the session
 * mode picks the type and parent. Tactical gives MasterSwat with an Unknown parent, and any other
 * mode gives MasterPlanB under MasterTacticalAcumen.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using System.Collections.Generic;

    using Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;
    using PelbeNo.Common.Models;

    public class MasterSwat : MasterAchievement
    {
        public MasterSwat(IEnumerable<IAchievement> subAchievements, SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Tactical ? AchievementType.MasterSwat : AchievementType.MasterPlanB,
                AchievementCategoryType.MasterSwat, 
                DisplayResources.MasterSwatDescription,
                50,
                sessionMode == SessionMode.Tactical ? AchievementType.Unknown : AchievementType.MasterTacticalAcumen,
                subAchievements,
                sessionMode)
        {
        }
    }
}
