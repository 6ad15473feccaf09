/*
 * Builds a 50-point master achievement with a fixed type, category and description and an Unknown
 * parent in every session mode. Unlike the other master constructors here, the session mode is
 * only forwarded to the base and selects nothing.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using System.Collections.Generic;

    using Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;
    using PelbeNo.Common.Models;

    public class MasterUbl : MasterAchievement
    {
        public MasterUbl(
            IEnumerable<IAchievement> subAchievements,
            SessionMode sessionMode)
            : base(
                AchievementType.MasterUbl,
                AchievementCategoryType.MasterUbl,
                DisplayResources.MasterUblDescription,
                50,
                AchievementType.Unknown,
                subAchievements,
                sessionMode)
        {
        }
    }
}
