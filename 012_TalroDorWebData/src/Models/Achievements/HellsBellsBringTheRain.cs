/*
 * HellsBells match achievement, worth 10, with a master parent. It completes when the player is
 * marked Winner, hit the bell zero times, and the player's team hit the bell at least once, so
 * teammates made every bell hit. Tactical mode selects the HellsBells type, category, description
 * and parent; other modes select the School ones.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class HellsBellsBringTheRain : MatchPlayerAchievementBase
    {
        public HellsBellsBringTheRain(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.HellsBellsBringTheRain : AchievementType.SchoolBellBringTheRain, sessionMode == SessionMode.Tactical ? AchievementCategoryType.ClassicMode : AchievementCategoryType.SchooledMode, sessionMode == SessionMode.Tactical ? DisplayResources.HellsBellsBringTheRainDescription : DisplayResources.SchoolBellBringTheRainDescription, 10, new AchievementType?(sessionMode == SessionMode.Tactical ? AchievementType.HellsBellsMaster : AchievementType.SchoolBellMaster), sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // Any other game mode returns false before the player's fields are read.
            return gameMode == GameModeType.HellsBells && value.Winner && value.ShotsHitBell == 0 && value.MatchTeam.ShotsHitBell > 0;
        }
    }
}
