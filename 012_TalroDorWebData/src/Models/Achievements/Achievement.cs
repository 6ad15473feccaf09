/*
 * Holds an achievement's fixed identity: its type, category, optional parent type, session mode,
 * description text and point score. The protected constructor sets these once, and private setters
 * keep outside code from changing them. AchievedOn stays null until MarkComplete stores a time.
 */
using System;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    public abstract class Achievement<T> : IAchievement
    {
        /// <summary>
        /// These are the point values that subclasses pass as the score argument; the shown
        /// subclasses use StandardScore or HardScore.
        /// </summary>
        protected const int StandardScore = 10;
        protected const int HardScore = 20;
        protected const int EpicScore = 50;
        protected const int LegendaryScore = 100;

        protected Achievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, SessionMode sessionMode)
        {
            Type = type;
            CategoryType = category;
            Description = description;
            Score = score;
            ParentType = parentType;
            SessionMode = sessionMode;
        }

        #region Properties

        public AchievementType Type { get; private set; }

        public AchievementCategoryType CategoryType { get; private set; }

        public AchievementType? ParentType { get; private set; }

        public SessionMode SessionMode { get; private set; }

        public string Description { get; private set; }

        public int Score { get; private set; }

        public DateTime? AchievedOn { get; private set; }

        #endregion

        /// <summary>
        /// Each call overwrites AchievedOn, so a second call replaces the earlier completion time
        /// rather than keeping it.
        /// </summary>
        public void MarkComplete(DateTime achievedOn)
        {
            AchievedOn = achievedOn;
        }
    }
}
