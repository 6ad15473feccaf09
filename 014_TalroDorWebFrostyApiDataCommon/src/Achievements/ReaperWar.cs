/*
 * Grants a Reapers-mode achievement for landing at least fifteen headshots within one match.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ReaperWar : MatchPlayerAchievementBase
    {
        public ReaperWar(SessionMode sessionMode)
            : base(AchievementType.ReaperWar,
                AchievementCategoryType.MatchModeReapers,
                DisplayResources.ReaperWarDescription,
                10,
                AchievementType.ReaperPlague,
                sessionMode)
        {
        }

        /// <summary>
        /// Reads ShotsHitHeadshot for this single match only, so 14 headshots here and 14 in the
        /// next never add up; any mode other than Reapers returns false.
        /// </summary>
        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            bool isReapers = gameMode == GameModeType.Reapers;
            return isReapers ? matchPlayer.ShotsHitHeadshot >= 15 : false;
        }
    }
}
