/*
 * Awards an Elimination achievement to a winner who is the only player in the whole match with
 * fewer than 2 deaths. Tactical session mode picks the Tactical type and parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class EliminationSoleSurvivor : MatchPlayerAchievementBase
    {
        public EliminationSoleSurvivor(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.EliminationSoleSurvivorTactical : AchievementType.EliminationSoleSurvivor, AchievementCategoryType.Elimination, DisplayResources.EliminationSoleSurvivorDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.EliminationTactical : AchievementType.Elimination, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Elimination || !matchPlayer.Winner)
                return false;

            // Survivors are gathered from every team, opponents included, so an enemy with 1 death
            // also blocks the award.
            var survivors = new List<MatchPlayer>();
            foreach (var team in matchPlayer.MatchTeam.Match.MatchTeams)
                survivors.AddRange(team.MatchPlayers.Where(mp => mp.Deaths < 2));

            // If the player has 1 death and everyone else has 2 or more, the single entry matches
            // by PlayerId and the result is true; a second survivor makes it false.
            return survivors.Count == 1 && survivors.First().PlayerId == matchPlayer.PlayerId;
        }
    }
}
