/*
 * Awards a Terminator achievement to a GoodGuy who kills a BadGuy after someone else has already
 * hit that BadGuy. CheckComplete first checks mode, role and kill count.
 * MatchPlayerKillWasAssisted then gathers the BadGuy players this player killed and asks
 * DidPlayerGetAssist about each one, stopping at the first match.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class TerminatorHastaLaVista : MatchPlayerAchievementBase
    {
        private const int MinimumNumberOfKills = 1;

        public TerminatorHastaLaVista(SessionMode sessionMode)
            : base(
                achievementType: AchievementType.TerminatorHastaLaVista,
                achievementCategoryType: AchievementCategoryType.Terminator,
                description: DisplayResources.TerminatorHastaLaVistaDescription,
                achievementValue: DefaultAchievementValue,
                dependencyType: AchievementType.Terminator,
                sessionMode: sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            return GameModeType.Terminator.Equals(gameMode) &&
                   MatchPlayerIsGoodGuyAndHasEnoughKills(matchPlayer) &&
                   MatchPlayerKillWasAssisted(matchPlayer);
        }

        /// <summary>
        /// The negated less-than is the same as Kills &gt;= 1.
        /// </summary>
        private static bool MatchPlayerIsGoodGuyAndHasEnoughKills(MatchPlayer matchPlayer)
        {
            return RoleType.GoodGuy.Equals(matchPlayer.RoleType) &&
                   !(matchPlayer.Kills < MinimumNumberOfKills);
        }

        /// <summary>
        /// Walks the victim's hits in time order. isFirstKill is set by the first hit whose shooter
        /// is not playerId and which the helper does not count as this player's kill; a later hit
        /// the helper does count then returns true. Kills before that flag are skipped. For
        /// example, a kill at 5s, another shooter's hit at 10s and a kill at 20s gives true. Kills
        /// with no earlier outside hit give false.
        /// </summary>
        private bool DidPlayerGetAssist(MatchPlayer matchPlayer, int playerId)
        {
            bool isFirstKill = false;

            var eventHits = matchPlayer.MatchEventHits.OrderBy(x => x.SecondsFromStart);

            foreach (var h in eventHits)
            {
                if (MatchPlayersKilledByPlayer.MatchEventHitIsKillAndShooterIsPlayer(h, playerId))
                {
                    if (isFirstKill)
                        return true;
                    else
                        continue;
                }
                else if (!isFirstKill && !h.ShooterMatchPlayerId.Equals(playerId))
                    isFirstKill = true;
            }

            return false;
        }

        private bool MatchPlayerKillWasAssisted(MatchPlayer matchPlayer)
        {
            var matchPlayersKilledByPlayer =
                new MatchPlayersKilledByPlayer(new OtherTeamCollection(matchPlayer, RoleType.BadGuy), matchPlayer.PlayerId);
            var isHastaLaVistaAchieved =
                matchPlayersKilledByPlayer.Any(x => DidPlayerGetAssist(x, matchPlayer.PlayerId));

            return isHastaLaVistaAchieved;
        }
    }
}
