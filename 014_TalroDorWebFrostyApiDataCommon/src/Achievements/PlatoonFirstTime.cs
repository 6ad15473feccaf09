/*
 * Awards a platoon achievement when, in a platoon match, the player's team got past the first
 * round as measured by PlatoonAchievementUtility.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    // Start Second Round
    public class PlatoonFirstTime : MatchPlayerAchievementBase
    {
        public PlatoonFirstTime(SessionMode sessionMode)
            : base(AchievementType.PlatoonFirstTime, AchievementCategoryType.PlatoonOverall, DisplayResources.PlatoonFirstTimeDescription, 10, AchievementType.PlatoonOverall, sessionMode)
        {
        }

        /// <summary>
        /// PlatoonFurthestRound is given the player's team, and any result above 1, such as 2,
        /// completes, while 1 does not.
        /// </summary>
        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            return gameMode == GameModeType.Platoon && PlatoonAchievementUtility.PlatoonFurthestRound(matchPlayer.MatchTeam) > 1;
        }
    }
}
