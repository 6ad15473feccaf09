/*
 * Searches the given match records for one facility session that holds winning solo-versus-AI
 * records both on the human left team and on the human team, earning StandardScore under
 * BlackHawkDownBlackHawk.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BlackHawkDownStategicSynergy : MatchPlayerCollectionAchievement
    {
        public BlackHawkDownStategicSynergy(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownStategicSynergy,
                   AchievementCategoryType.BlackHawkDown,
                   DisplayResources.BlackHawkDownStategicSynergyDescription,
                   StandardScore,
                   AchievementType.BlackHawkDownBlackHawk,
                   sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            // Rejects a null collection and any call made outside solo-versus-AI, so the grouping
            // below never runs on null.
            if (gameMode != GameModeType.BlackHawkDownSoloVsAi || playerMatches == null)
            {
                return false;
            }

            // Only winning records whose own match is solo-versus-AI are grouped by session. A
            // session with one left team win and one human team win returns true, while a session
            // with only left team wins is skipped.
            foreach (var group in playerMatches.Where(p => 
                p.MatchTeam.Match.GameModeType == GameModeType.BlackHawkDownSoloVsAi
                && p.Winner).
                GroupBy(m => m.MatchTeam.Match.FacilitySessionId).ToList())
            {
                if (!group.Any(m => m.RoleType == RoleType.HumanLeftTeam))
                {
                    continue;
                }
                if (group.Any(m => m.RoleType == RoleType.HumanTeam))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
