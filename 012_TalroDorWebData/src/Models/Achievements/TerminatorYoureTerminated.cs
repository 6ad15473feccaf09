/*
 * Awards a Terminator achievement to a GoodGuy who kills a BadGuy with a hit to the headband
 * location. CheckComplete first checks mode, role and kill count. Only then does it build the kill
 * hits from MatchEventHitKillsForPlayer and look for one whose HitLocation is
 * DeviceHitLocation.Headband.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class TerminatorYoureTerminated : MatchPlayerAchievementBase
    {
        private const int MinimalNumberOfKills = 1;

        public TerminatorYoureTerminated(SessionMode sessionMode)
            : base(
                achievementType: AchievementType.TerminatorYoureTerminated,
                achievementCategoryType: AchievementCategoryType.Terminator,
                description: DisplayResources.TerminatorYoureTerminatedDescription,
                achievementValue: DefaultAchievementValue,
                dependencyType: AchievementType.Terminator,
                sessionMode: sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            return GameModeType.Terminator.Equals(gameModeType) &&
                    MatchPlayerIsGoodGuyAndHasAnyKills(matchPlayer) &&
                    AreAnyKillsToHeadband(matchPlayer);
        }

        private static bool AreAnyKillsToHeadband(MatchPlayer matchPlayer)
        {
            var matchEventHitKillsForPlayer = new MatchEventHitKillsForPlayer(new OtherTeamCollection(matchPlayer, RoleType.BadGuy), matchPlayer.PlayerId);

            // Any stops at the first headband kill. With no matching hit, or no kill hits at all,
            // the result is false.
            return matchEventHitKillsForPlayer.Any(x => DeviceHitLocation.Headband.Equals(x.HitLocation));
        }

        private static bool MatchPlayerIsGoodGuyAndHasAnyKills(MatchPlayer matchPlayer)
        {
            // The negated comparison is the same as Kills >= 1, so any GoodGuy with one kill
            // passes this step.
            return RoleType.GoodGuy.Equals(matchPlayer.RoleType) &&
                    !(matchPlayer.Kills < MinimalNumberOfKills);
        }
    }
}
