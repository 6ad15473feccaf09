/*
 * HellsBells match achievement, worth 10, completed when the player personally hits the bell at
 * least 75 times in a HellsBells match. Tactical mode selects the HellsBells type, category,
 * description and master parent; other modes select the School ones.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class HellsBellsLetItRing : MatchPlayerAchievementBase
    {
        public HellsBellsLetItRing(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.HellsBellsLetItRing : AchievementType.SchoolBellLetItRing, sessionMode == SessionMode.Tactical ? AchievementCategoryType.ClassicMode : AchievementCategoryType.SchooledMode, sessionMode == SessionMode.Tactical ? DisplayResources.HellsBellsLetItRingDescription : DisplayResources.SchoolBellLetItRingDescription, 10, new AchievementType?(sessionMode == SessionMode.Tactical ? AchievementType.HellsBellsMaster : AchievementType.SchoolBellMaster), sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // The threshold is inclusive, so 75 hits qualifies and 74 does not. Winning is not
            // required.
            return gameMode == GameModeType.HellsBells && value.ShotsHitBell >= 75;
        }
    }
}
