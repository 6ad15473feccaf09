/*
 * Completes in Halloween mode when the player hit the bell at least 75 times. In corporate session
 * mode the type, category, description and parent switch to their corporate variants.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class HellsBellsLetItRing : MatchPlayerAchievementBase
    {
        public HellsBellsLetItRing(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Corporate ? AchievementType.HellsBellsLetItRingCorporate : AchievementType.HellsBellsLetItRing,
                sessionMode == SessionMode.Corporate ? AchievementCategoryType.Corporate : AchievementCategoryType.Halloween,
                sessionMode == SessionMode.Corporate ? DisplayResources.HellsBellsLetItRingDescription : DisplayResources.SchoolBellLetItRingDescription,
                10,
                sessionMode == SessionMode.Corporate ? AchievementType.HellsBellsMasterCorporate : AchievementType.HellsBellsMaster,
                sessionMode)
        { }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // The threshold is inclusive: 75 bell hits complete and 74 do not. Any other game mode
            // fails whatever the count.
            return gameMode == GameModeType.Halloween
                && value.ShotsHitBell >= 75;
        }
    }
}
