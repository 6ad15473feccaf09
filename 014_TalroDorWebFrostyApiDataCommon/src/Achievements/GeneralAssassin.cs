/*
 * Completes on a single match in any game mode where the player gets at least ten kills without
 * dying.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralAssassin : MatchPlayerAchievementBase
    {
        public GeneralAssassin(SessionMode sessionMode) : base(AchievementType.GeneralAssassin, AchievementCategoryType.General, DisplayResources.GeneralAssassinDescription, 20, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // gameMode is ignored, so 10 kills with 0 deaths passes in every mode, while 10 kills
            // with 1 death fails.
            return matchPlayer.Deaths == 0 && matchPlayer.Kills >= 10;
        }
    }
}
