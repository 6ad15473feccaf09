/*
 * League achievement under WorldLeagueGeorge, granted only when the game mode is
 * UniversalBattleLeagueScoreTo1000, the player's role is Vip and the player won; the && chain
 * stops at the first failing test.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class UblStrongOpposition : MatchPlayerAchievementBase
    {
        public UblStrongOpposition(SessionMode sessionMode) : base(AchievementType.UblStrongOpposition, AchievementCategoryType.WorldLeague, DisplayResources.UblStrongOppositionDescription, 10, AchievementType.WorldLeagueGeorge, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            return gameMode == GameModeType.UniversalBattleLeagueScoreTo1000 && matchPlayer.RoleType == RoleType.Vip && matchPlayer.Winner;
        }
    }
}
