/*
 * Contract for an achievement: its type, category, optional parent type, session mode, score and
 * description, plus a completion time that is recorded through MarkComplete.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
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
