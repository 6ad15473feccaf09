/*
 * Completes a Zombies-mode achievement for a Zombie-role player with at least one death who made
 * five kills at or before the time of that first death.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class InfectedDontOpenDeadInside : MatchPlayerAchievementBase
    {
        public const int MinimumNumberOfKills = 5;

        private const int MinimumNumberOfDeaths = 1;

        public InfectedDontOpenDeadInside(Enums.SessionMode sessionMode) : base(AchievementType.InfectedDontOpenDeadInside, 
            AchievementCategoryType.ZombieMode,
            DisplayResources.InfectedDontOpenDeadInsideDescription,
            10, AchievementType.InfectedMaster, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            // The && chain short-circuits, so KillsBeforeDeathCheck runs only after the death
            // count is known to be at least one.
            return GameModeType.Zombies.Equals(gameModeType) 
                && MinimalRequirements(matchPlayer) 
                && KillsBeforeDeathCheck(matchPlayer);
        }

        private bool MinimalRequirements(MatchPlayer matchPlayer)
        {
            return RoleType.Zombie.Equals(matchPlayer.RoleType) 
                && matchPlayer.Kills >= MinimumNumberOfKills
                && !(matchPlayer.Deaths < MinimumNumberOfDeaths);
        }

        private bool KillsBeforeDeathCheck(MatchPlayer matchPlayer)
        {
            // First throws when no hit in MatchEventHits has WasKilled set. With the first death
            // at 90 s and kills at 10, 20, 30, 60 and 90 s, all five count because the test is <=.
            var firstDeath = matchPlayer.MatchEventHits.Where(x => x.WasKilled).OrderBy(x => x.SecondsFromStart).First().SecondsFromStart;
            return new MatchEventHitKillsForPlayer(matchPlayer)
                .Count(x => x.SecondsFromStart <= firstDeath) >= MinimumNumberOfKills;
        }
    }
}
