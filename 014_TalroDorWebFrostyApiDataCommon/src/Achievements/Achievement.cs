/*
 * Defines the shared base for achievements: identity, category, parent, session mode, score and
 * completion time, all fixed at construction except the completion time. MarkComplete records when
 * the achievement was earned. The description is formatted lazily: the first read of Description
 * runs UpdateDescription once and returns the cached text on every later read. Subclasses override
 * UpdateDescription to fill format placeholders, so anything they format from must be set before
 * Description is first read.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public abstract class Achievement<T> : IAchievement
    {
        /// <summary>
        /// Score tiers handed to the base constructor by subclasses, for example HardScore (20) for
        /// AlamoDavyCrockett and StandardScore (10) for most others.
        /// </summary>
        protected const int StandardScore = 10;
        protected const int HardScore = 20;
        protected const int EpicScore = 50;
        protected const int LegendaryScore = 100;

        /// <summary>
        /// Flag for the one-time formatting; once set it is never cleared, so later changes to
        /// formatting inputs do not alter the cached text.
        /// </summary>
        private bool _descriptionUpdated;
        private string _description;

        protected Achievement(AchievementType type, AchievementCategoryType category, string description, int score, AchievementType? parentType, SessionMode sessionMode)
        {
            Type = type;
            CategoryType = category;
            Description = description;
            Score = score;
            ParentType = parentType;
            SessionMode = sessionMode;
        }

        public AchievementType Type { get; private set; }
        public AchievementCategoryType CategoryType { get; private set; }
        public AchievementType? ParentType { get; private set; }
        public SessionMode SessionMode { get; private set; }
        public string Description
        {
            get
            {
                if (_descriptionUpdated) return _description;
                // The flag is set before UpdateDescription runs so that reads of Description
                // inside the override return the raw template instead of recursing forever.
                _descriptionUpdated = true;
                UpdateDescription();
                return _description;
            }
            set => _description = value;
        }
        public int Score { get; private set; }
        public DateTime? AchievedOn { get; private set; }

        public void MarkComplete(DateTime achievedOn)
        {
            AchievedOn = achievedOn;
        }

        protected virtual void UpdateDescription()
        {
            // Fills any placeholder in the template with an empty string; braces that do not form
            // a valid placeholder would make string.Format throw.
            Description = string.Format(Description, string.Empty);
        }
    }
}
