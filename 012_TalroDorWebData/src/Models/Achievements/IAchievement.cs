/*
 * Declares an achievement's identity, category, optional parent, session mode, score and
 * description, plus a nullable completion time and MarkComplete taking that time.
 */
using TalroDor.Web.Data.Enums;
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public interface IAchievement
    {
        AchievementType Type { get; }

        AchievementCategoryType CategoryType { get; }

        AchievementType? ParentType { get; }

        SessionMode SessionMode { get; }

        int Score { get; }

        string Description { get; }

        DateTime? AchievedOn { get; }

        void MarkComplete(DateTime achievedOn);
    }
}
