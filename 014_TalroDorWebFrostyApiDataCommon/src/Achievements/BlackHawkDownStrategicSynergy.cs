/*
 * Works over a collection of match records rather than one. It is met when some won DirtyBomb
 * session holds records for both the Assault and the Support role.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BlackHawkDownStrategicSynergy: MatchPlayerCollectionAchievement
    {
        public BlackHawkDownStrategicSynergy(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownStrategicSynergy, AchievementCategoryType.BlackHawkDown, DisplayResources.BlackHawkDownStategicSynergyDescription, 10, AchievementType.OperationsGameMode, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            // A null collection, or any game mode other than DirtyBomb, returns false before any
            // query runs.
            if (gameMode != GameModeType.DirtyBomb || playerMatches == null)
                return false;

            // Records are grouped by the match's FacilitySessionId, so roles are compared only
            // within one session. For example, an Assault win and a Support win from two different
            // sessions do not qualify.
            var wonMatches = playerMatches.Where(p => p.MatchTeam.Match.GameModeType == GameModeType.DirtyBomb && p.Winner).GroupBy(m => m.MatchTeam.Match.FacilitySessionId).ToList();

            foreach (var match in wonMatches)
            {
                if (match.Any(m => m.RoleType == RoleType.Assault) && match.Any(m => m.RoleType == RoleType.Support))
                    return true;
            }

            return false;
        }
    }
}
