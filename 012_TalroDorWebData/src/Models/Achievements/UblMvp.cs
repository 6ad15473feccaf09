/*
 * League achievement worth 10 points under WorldLeagueGeorge, granted when a player's
 * TopPlayerFinish is set in a UniversalBattleLeagueScoreTo1000 match; session mode is only passed
 * through.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class UblMvp : MatchPlayerAchievementBase
    {
        public UblMvp(SessionMode sessionMode) : base(AchievementType.UblMvp, AchievementCategoryType.WorldLeague, DisplayResources.UblMvpDescription, 10, AchievementType.WorldLeagueGeorge, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            return gameMode == GameModeType.UniversalBattleLeagueScoreTo1000 && value.TopPlayerFinish;
        }
    }
}
