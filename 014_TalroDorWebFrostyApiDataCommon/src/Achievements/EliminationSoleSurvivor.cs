/*
 * Grants an Elimination achievement when the player won and is the only participant, on any team,
 * with fewer than two deaths.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
	public class EliminationSoleSurvivor : MatchPlayerAchievementBase
	{
		public EliminationSoleSurvivor(SessionMode sessionMode) : base(sessionMode == SessionMode.Campaign ? AchievementType.EliminationSoleSurvivor : AchievementType.MultiplayerEliminationSoleSurvivor, AchievementCategoryType.Elimination, DisplayResources.EliminationSoleSurvivorDescription, 10, sessionMode == SessionMode.Campaign ? AchievementType.EliminationType : AchievementType.MultiplayerEliminationType, sessionMode)
		{
		}

		public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
		{
            if (gameMode != GameModeType.Elimination || !matchPlayer.Winner) return false;

            // Players are gathered from every team, teammates included, so a teammate who is still
            // alive also blocks the award.
            var aliveplayers = new List<MatchPlayerTransportModel>();
            foreach (var team in matchPlayer.MatchTeam.Match.MatchTeams)
            {
                aliveplayers.AddRange(team.MatchPlayers.Where(mp => mp.Deaths < 2));
            }

            // For example, if the player has 1 death and everyone else has 2 or more, the list
            // holds just the player, so the result is true.
            return aliveplayers.Count == 1 && aliveplayers.First().PlayerId == matchPlayer.PlayerId;
		}
	}
}
