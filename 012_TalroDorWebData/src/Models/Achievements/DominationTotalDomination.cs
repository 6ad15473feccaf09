/*
 * Awards a Domination achievement, with 20 rather than 10 as the fourth constructor argument, to a
 * winner whose team made a takeover while the opposing team made none. Tactical session mode picks
 * the Tactical types.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class DominationTotalDomination : MatchPlayerAchievementBase
    {
        public DominationTotalDomination(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.DominationTotalDominationTactical : AchievementType.DominationTotalDomination, AchievementCategoryType.Domination, DisplayResources.DominationTotalDominationDescription, 20, sessionMode == SessionMode.Tactical ? AchievementType.DominationTactical : AchievementType.Domination, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // The opponent is the first team whose Id differs from the player's MatchTeamId. This
            // lookup runs before the mode test, so team navigation is read for every mode.
            var otherTeam = matchPlayer.MatchTeam.Match.MatchTeams.FirstOrDefault(t => t.Id != matchPlayer.MatchTeamId);
            // A match with no second team cannot qualify.
            if (otherTeam == null)
                return false;

            return gameMode == GameModeType.Domination
                && otherTeam.ShotsHitDominationTakeovers == 0
                && matchPlayer.MatchTeam.ShotsHitDominationTakeovers > 0
                && matchPlayer.Winner;
        }
    }
}
