/*
 * Checks an Infection achievement for an infected player who reaches five kills no later than the
 * first time they are killed. CheckComplete chains three tests: the mode test, the cheap counter
 * checks in MinimalRequirements, and then KillsBeforeDeathCheck, which reads the hit events. The
 * && order keeps the event scan from running unless Deaths is at least 1.
 */
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class InfectedDontOpenDeadInside : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Used both as a lower bound on the Kills total and as the target for kills counted up to
        /// the first death.
        /// </summary>
        public const int MinimumNumberOfKills = 5;
        private const int MinimumNumberOfDeaths = 1;

        public InfectedDontOpenDeadInside(SessionMode sessionMode)
            : base(
                AchievementType.InfectedDontOpenDeadInside,
                AchievementCategoryType.Infection,
                DisplayResources.InfectedDontOpenDeadInsideDescription,
                10,
                AchievementType.InfectedMaster,
                sessionMode)
        {
        }

        public override bool CheckComplete(TransferModels.MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
        {
            return GameModeType.Infection.Equals(gameModeType) 
                   && MinimalRequirements(matchPlayer) 
                   && KillsBeforeDeathCheck(matchPlayer);
        }

        private bool MinimalRequirements(TransferModels.MatchPlayerTransportModel matchPlayer)
        {
            var check = RoleType.Infected.Equals(matchPlayer.RoleType) 
                        && matchPlayer.Kills >= MinimumNumberOfKills
                        && matchPlayer.Deaths >= MinimumNumberOfDeaths;

            return check;
        }

        private bool KillsBeforeDeathCheck(TransferModels.MatchPlayerTransportModel matchPlayer)
        {
            // The earliest hit with WasKilled set gives the first death time. First() throws when
            // no such hit exists, so this step relies on the earlier Deaths check having passed.
            var firstDeath = matchPlayer
                .MatchEventHits
                .Where(x => x.WasKilled)
                .OrderBy(x => x.SecondsFromStart)
                .First()
                .SecondsFromStart;

            // Because of <=, kills in the same second as the first death still count. Kills at 40,
            // 80, 90, 100 and 120 with a first death at 120 give 5 and pass.
            var killCount = new MatchEventHitKillsForPlayer(matchPlayer)
                            .Count(x => x.SecondsFromStart <= firstDeath);

            return killCount >= MinimumNumberOfKills;
        }
    }
}
