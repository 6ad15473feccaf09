/*
 * Grants an Infection achievement when the match was in Infection mode and the player's
 * TopPlayerFinish flag is set. The constructor uses the same category and master type in every
 * session mode.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class InfectedMvp : MatchPlayerAchievementBase
    {
        public InfectedMvp(SessionMode sessionMode) :
            base(AchievementType.InfectedMvp,
                AchievementCategoryType.Infection,
                DisplayResources.InfectedMvpDescription,
                10,
                AchievementType.InfectedMaster,
                sessionMode)
        { }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
        {
            return GameModeType.Infection.Equals(gameModeType)
                   && matchPlayer.TopPlayerFinish;
        }
    }
}
