/*
 * JudgeDredd match achievement in the High category, worth 10. It completes when a recorded hit
 * that killed a Commander-role player names this player as the shooter. Tactical mode selects the
 * JudgeDredd type and master parent, and other modes the SchoolTeacher ones; the description is
 * the same for both.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class JudgeDreddImTheLaw : MatchPlayerAchievementBase
    {
        public JudgeDreddImTheLaw(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.JudgeDreddImTheLaw : AchievementType.SchoolTeacherImTheLaw, AchievementCategoryType.High, DisplayResources.JudgeDreddImTheLawDescription, 10, new AchievementType?(sessionMode == SessionMode.Tactical ? AchievementType.JudgeDreddMaster : AchievementType.SchoolTeacherMaster), sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.JudgeDredd)
            {
                return false;
            }

            // Commanders are collected from every team in the match, including the player's own
            // team.
            List<MatchPlayer> judges = new List<MatchPlayer>();

            foreach (var matchTeam in matchPlayer.MatchTeam.Match.MatchTeams)
            {
                judges.AddRange(matchTeam.MatchPlayers.Where(mp => mp.RoleType == RoleType.Commander));
            }

            // Returns false when no player in the match has the Commander role.
            if (judges.Count == 0)
            {
                return false;
            }

            // Looks through each commander's MatchEventHit events for one that killed and whose
            // ShooterMatchPlayerId equals this player's PlayerId. A single such event is enough.
            return judges.Any(x => x.MatchEvents.OfType<MatchEventHit>().Any(h => h.WasKilled && h.ShooterMatchPlayerId == matchPlayer.PlayerId));
        }
    }
}
