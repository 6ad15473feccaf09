/*
 * Met by a record with TopPlayerFinish in a match evaluated in Countdown mode, under one of two
 * achievement identities chosen by session mode.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class SupplyGrabMvp : MatchPlayerAchievementBase
        {
        #region Constructors ...

        /// <summary>
        /// Solo selects the SupplyGrab type, the SupplyDrop category, its description and its
        /// parent; every other session mode selects the HungerGames counterparts.
        /// </summary>
        public SupplyGrabMvp(SessionMode sessionMode) : base(sessionMode == SessionMode.Solo ? AchievementType.SupplyGrabMvp : AchievementType.HungerGamesMvp, sessionMode == SessionMode.Solo ? AchievementCategoryType.SupplyDrop : AchievementCategoryType.HungerGames, sessionMode == SessionMode.Solo ? DisplayResources.SupplyGrabMvpDescription : DisplayResources.HungerGamesMvpDescription , 10, sessionMode == SessionMode.Solo ? AchievementType.SupplyDropActivated : AchievementType.HungerGamesActivated, sessionMode)
            {
            }
        #endregion

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
            {
            // The check itself ignores session mode, so both identities complete on the same
            // condition.
            return gameMode == GameModeType.Countdown && value.TopPlayerFinish;
            }
        }
    }
