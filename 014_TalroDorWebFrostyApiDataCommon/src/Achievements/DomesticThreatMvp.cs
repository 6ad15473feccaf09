/*
 * Completes for any DomesticThreat match in which the player finished as top player, win or lose.
 * Other modes never qualify, and the parent type given is RampageBigBoom.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class DomesticThreatMvp : MatchPlayerAchievementBase
    {
        public DomesticThreatMvp(SessionMode sessionMode)
            : base(AchievementType.DomesticThreatMvp, AchievementCategoryType.DomesticThreatGameAchievements, PelbeNo.Common.Languages.DisplayResources.DomesticThreatMvpDescription, 10, AchievementType.RampageBigBoom, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            return gameMode == GameModeType.DomesticThreat && value.TopPlayerFinish;
        }
    }
}
