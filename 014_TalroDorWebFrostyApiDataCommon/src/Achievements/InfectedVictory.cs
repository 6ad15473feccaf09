/*
 * Grants an Infection victory achievement when the match was in Infection mode and the player's
 * Winner flag is set. The type, category and master type are the same for every session mode.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class InfectedVictory : MatchPlayerAchievementBase
    {
        public InfectedVictory(SessionMode sessionMode) :
            base(AchievementType.InfectedVictory,
                AchievementCategoryType.Infection,
                DisplayResources.InfectedVictoryDescription,
                10,
                AchievementType.InfectedMaster,
                sessionMode)
        { }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
        {
            return GameModeType.Infection.Equals(gameModeType)
                   && matchPlayer.Winner;
        }
    }
}
