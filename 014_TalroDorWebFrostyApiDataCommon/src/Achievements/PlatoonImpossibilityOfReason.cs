/*
 * Platoon achievement completed when the team's furthest round, as computed by the helper
 * extension, is beyond five. Any other mode returns false immediately.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class PlatoonImpossibilityOfReason
        : MatchPlayerAchievementBase
    {
        public PlatoonImpossibilityOfReason(SessionMode sessionMode)
            : base(AchievementType.ImpossibilityOfReason, AchievementCategoryType.Platoon, DisplayResources.PlatoonImpossibilityOfReasonDescription, 10, AchievementType.FrostyApi, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Platoon)
                return false;

            var finalRound = matchPlayer.MatchTeam.PlatoonFurthestRound();

            // The comparison is strict: a furthest round of 5 fails and 6 passes.
            return finalRound > 5;
        }
    }
}
