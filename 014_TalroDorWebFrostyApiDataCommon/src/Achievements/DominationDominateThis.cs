/*
 * Completes for a Dominion match in which the player landed at least one hit counted in
 * ShotsHitDominationTakeovers.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class DominationDominateThis : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Practice sessions register under SomethingYouWatchPartTwo with DominationAndYoureOut as
        /// parent. Every other session mode uses DominationDominateThis with DominationPhase2,
        /// while category, description and score stay the same.
        /// </summary>
        public DominationDominateThis(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Practice ? AchievementType.SomethingYouWatchPartTwo : AchievementType.DominationDominateThis, AchievementCategoryType.DominationGameAchievements,
                  PelbeNo.Common.Languages.DisplayResources.DominationDominateThisDescription, 10, sessionMode == SessionMode.Practice ? AchievementType.DominationAndYoureOut : AchievementType.DominationPhase2, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            return gameMode == GameModeType.Dominion && value.ShotsHitDominationTakeovers > 0;
        }
    }
}
