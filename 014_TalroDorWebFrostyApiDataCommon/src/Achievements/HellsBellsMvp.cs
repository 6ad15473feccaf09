/*
 * Completes when the player finished as top player in a Halloween-mode match. In corporate session
 * mode the type, category, description and parent switch to their corporate variants, and the
 * value 10 stays the same.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class HellsBellsMvp : MatchPlayerAchievementBase
    {
        public HellsBellsMvp(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Corporate ? AchievementType.HellsBellsMVPCorporate : AchievementType.HellsBellsMVP,
                sessionMode == SessionMode.Corporate ? AchievementCategoryType.Corporate : AchievementCategoryType.Halloween,
                sessionMode == SessionMode.Corporate ? DisplayResources.HellsBellsMvpDescription : DisplayResources.SchoolBellMvpDescription,
                10,
                sessionMode == SessionMode.Corporate ? AchievementType.HellsBellsMasterCorporate : AchievementType.HellsBellsMaster,
                sessionMode)
        { }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // Both conditions are required, so a top finish outside Halloween mode does not count.
            return gameMode == GameModeType.Halloween && value.TopPlayerFinish;
        }
    }
}
