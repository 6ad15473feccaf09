/*
 * HellsBells match achievement completed when the player's team ends exactly one bell hit ahead of
 * the opposing team. It finds the other team by going from the player to the player's team, then
 * to the match and its teams. Tactical mode selects the HellsBells type, category, description and
 * master parent; other modes select the School ones.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class HellsBellsSavedByTheBell : MatchPlayerAchievementBase
    {
        public HellsBellsSavedByTheBell(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.HellsBellsSavedByTheBell : AchievementType.SchoolBellSavedByTheBell, sessionMode == SessionMode.Tactical ? AchievementCategoryType.ClassicMode : AchievementCategoryType.SchooledMode, sessionMode == SessionMode.Tactical ? DisplayResources.HellsBellsSavedByTheBellDescription : DisplayResources.SchoolBellSavedByTheBellDescription, 10, new AchievementType?(sessionMode == SessionMode.Tactical ? AchievementType.HellsBellsMaster : AchievementType.SchoolBellMaster), sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.HellsBells)
            {
                return false;
            }

            // Takes the first team whose Id differs from the player's MatchTeamId, and only that
            // team is compared. A match with no other team gives null.
            MatchTeam opposingTeam = matchPlayer.MatchTeam.Match.MatchTeams.FirstOrDefault(t => t.Id != matchPlayer.MatchTeamId);

            if (opposingTeam == null)
            {
                return false;
            }

            // Team 12 against opponent 11 returns true. Team 12 against 10, or team 11 against 12,
            // returns false. The Winner flag is not read.
            return matchPlayer.MatchTeam.ShotsHitBell - opposingTeam.ShotsHitBell == 1;
        }
    }
}
