/*
 * Completes for a winner in Halloween mode who never hit the bell while the team did. In corporate
 * session mode the achievement type, category, description and parent switch to their corporate
 * forms, and the value 10 is the same in both modes.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class HellsBellsBringTheRain : MatchPlayerAchievementBase
    {
        public HellsBellsBringTheRain(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Corporate ? AchievementType.HellsBellsBringTheRainCorporate : AchievementType.HellsBellsBringTheRain,
                sessionMode == SessionMode.Corporate ? AchievementCategoryType.Corporate : AchievementCategoryType.Halloween,
                sessionMode == SessionMode.Corporate ? DisplayResources.HellsBellsBringTheRainDescription : DisplayResources.SchoolBellBringTheRainDescription,
                10,
                sessionMode == SessionMode.Corporate ? AchievementType.HellsBellsMasterCorporate : AchievementType.HellsBellsMaster,
                sessionMode)
        { }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // Zero bell hits for the player, together with a team total above zero, means only
            // teammates rang the bell.
            return gameMode == GameModeType.Halloween
                && value.Winner
                && value.ShotsHitBell == 0
                && value.MatchTeam.ShotsHitBell > 0;
        }
    }
}
