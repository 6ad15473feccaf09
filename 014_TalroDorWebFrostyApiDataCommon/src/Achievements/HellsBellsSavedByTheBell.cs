/*
 * Awards a bell-mode achievement for a match that the player's team wins by exactly one bell hit.
 * In Production, the constructor picks the HellsBells type, the SchoolBell category and the
 * HellsBells description. In any other session mode it picks the SchoolBell type under the Frosty
 * category. CheckComplete behaves the same in every session mode.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class HellsBellsSavedByTheBell : MatchPlayerAchievementBase
    {
        public HellsBellsSavedByTheBell(SessionMode sessionMode) :
            base(sessionMode == SessionMode.Production 
                ? AchievementType.HellsBellsSavedByTheBell
                : AchievementType.SchoolBellSavedByTheBell,
                sessionMode == SessionMode.Production
                    ? AchievementCategoryType.SchoolBell
                    : AchievementCategoryType.Frosty,
                sessionMode == SessionMode.Production
                    ? DisplayResources.HellsBellsSavedByTheBellDescription
                    : DisplayResources.SchoolBellSavedByTheBellDescription,
                10,
                sessionMode == SessionMode.Production
                    ? AchievementType.HellsBellsMaster
                    : AchievementType.SchoolBellMaster, 
                sessionMode)
        { }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.SchoolBell)
                return false;

            // Only the first team whose Id differs from the player's team is compared, so with
            // more than two teams the rest are ignored. A match with no other team fails.
            var otherMatchTeam = matchPlayer.MatchTeam.Match.MatchTeams.FirstOrDefault(t => t.Id != matchPlayer.MatchTeamId);
            if (otherMatchTeam == null)
                return false;

            // The difference must be exactly 1: 4 hits against 3 passes, while 5 against 3 or 3
            // against 4 fails.
            return (matchPlayer.MatchTeam.ShotsHitBell - otherMatchTeam.ShotsHitBell) == 1;
        }
    }
}
