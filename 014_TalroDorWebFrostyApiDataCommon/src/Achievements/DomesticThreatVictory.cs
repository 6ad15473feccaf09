/*
 * Completes for any DomesticThreat match the player's side won, whatever the role or kills. The
 * mode is checked before the Winner flag is read.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class DomesticThreatVictory : MatchPlayerAchievementBase
    {
        public DomesticThreatVictory(SessionMode sessionMode)
            : base(AchievementType.DomesticThreatVictory, AchievementCategoryType.DomesticThreatGameAchievements, PelbeNo.Common.Languages.DisplayResources.DomesticThreatVictoryDescription, 10, AchievementType.RampageBigBoom, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // A win in any other mode returns false here.
            if (gameMode != GameModeType.DomesticThreat)
                return false;

            return matchPlayer.Winner;
        }
    }
}
