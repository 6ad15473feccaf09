/*
 * Completes on one match, in any game mode, where the player scores fifty or more kills, whatever
 * their deaths or result.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralGrimReaper : MatchPlayerAchievementBase
    {
        public GeneralGrimReaper(SessionMode sessionMode) : base(AchievementType.GeneralGrimReaper, AchievementCategoryType.General, DisplayResources.GeneralGrimReaperDescription, 20, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // Exactly 50 kills is enough, while 49 is not.
            return matchPlayer.Kills >= 50;
        }
    }
}
