/*
 * Awards a Challenge achievement from a single match result. The outcome rests solely on the
 * player's difficulty flag, and the game mode plays no part.
 */
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ChallengeSmellsLikeVictory : MatchPlayerAchievementBase
    {
        #region Constructors
        /// <summary>
        /// Passes null where most achievements name a master type. It also passes 10, like the
        /// other single-match achievements here.
        /// </summary>
        public ChallengeSmellsLikeVictory(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.ChallengeSmellsLikeVictory, Common.Enums.AchievementCategoryType.Challenge, DisplayResources.ChallengeSmellsLikeVictoryDescription, 10, null, sessionMode) 
        {
        }
        #endregion Constructors
        #region Public Methods
        public override Boolean CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // The gameMode argument is ignored. Completion is whatever the IsVeteran extension
            // returns for the player's DifficultyFlag.
            return value.DifficultyFlag.IsVeteran();
        }
        #endregion Public Methods
    }
}
