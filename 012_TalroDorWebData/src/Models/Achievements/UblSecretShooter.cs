/*
 * League achievement under WorldLeagueGeorge, granted for 20 or more kills in one
 * UniversalBattleLeagueScoreTo1000 match.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class UblSecretShooter : MatchPlayerAchievementBase
    {
        public UblSecretShooter(SessionMode sessionMode) : base(AchievementType.UblSecretShooter, AchievementCategoryType.WorldLeague, DisplayResources.UblSecretShooterDescription, 10, AchievementType.WorldLeagueGeorge, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // Any other game mode returns false before kills are read.
            if (gameMode != GameModeType.UniversalBattleLeagueScoreTo1000)
            {
                return false;
            }

            // Inclusive threshold: exactly 20 kills passes.
            return matchPlayer.Kills >= 20;
        }
    }
}
