/*
 * Awards a Domination achievement to a player credited with at least one domination takeover,
 * whether the match was won or lost. Tactical session mode picks the Tactical type and Tactical
 * parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class DominationDominateThis : MatchPlayerAchievementBase
    {
        public DominationDominateThis(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.DominationDominateThisTactical : AchievementType.DominationDominateThis, AchievementCategoryType.Domination, DisplayResources.DominationDominateThisDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.DominationTactical : AchievementType.Domination, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // One takeover is enough: a count of 1 passes and 0 fails.
            return gameMode == GameModeType.Domination && value.ShotsHitDominationTakeovers > 0;
        }
    }
}
