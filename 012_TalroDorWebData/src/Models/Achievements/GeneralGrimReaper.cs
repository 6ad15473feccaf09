/*
 * Awards a per-match achievement in any game mode when the player reaches at least 50 kills in
 * that single match.
 */
using TalroDor.Web.Common;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralGrimReaper : MatchPlayerAchievementBase
    {
        public GeneralGrimReaper(SessionMode sessionMode) : base(AchievementType.GrimReaper, AchievementCategoryType.General, DisplayResources.GeneralGrimReaperDescription, 20, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // Only this match's kill count is checked, so 49 kills fails however many the player
            // has overall.
            return matchPlayer.Kills >= 50;
        }
    }
}
