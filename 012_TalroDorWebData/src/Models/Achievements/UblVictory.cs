/*
 * League achievement worth 10 points under WorldLeagueGeorge, granted to a winner of any
 * UniversalBattleLeagueScoreTo1000 match; other game modes never grant it, whatever the result.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class UblVictory : MatchPlayerAchievementBase
    {
        public UblVictory(SessionMode sessionMode) : base(AchievementType.UblVictory, AchievementCategoryType.WorldLeague, DisplayResources.UblVictoryDescription, 10, AchievementType.WorldLeagueGeorge, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.UniversalBattleLeagueScoreTo1000)
            {
                return false;
            }

            return matchPlayer.Winner;
        }
    }
}
