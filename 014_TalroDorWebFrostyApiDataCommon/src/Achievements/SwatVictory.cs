/*
 * Grants the Swat victory achievement for any won BombsAway match. The session mode switches only
 * the achievement type and its match-played type; the BombsAway category and Swat description stay
 * fixed.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;


namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class SwatVictory : MatchPlayerAchievementBase
    {
        public SwatVictory (SessionMode sessionMode)
            : base   (
                        sessionMode == SessionMode.Live ? AchievementType.SwatVictory : AchievementType.BombsAwayVictory,
                        AchievementCategoryType.BombsAway,
                        DisplayResources.SwatVictoryDescription,
                        10,
                        sessionMode == SessionMode.Live ? AchievementType.SwatMatchPlayed : AchievementType.BombsAwayMatchPlayed,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // Nothing beyond the mode and the Winner flag is checked, so every BombsAway win
            // qualifies.
            return gameMode == GameModeType.BombsAway ? matchPlayer.Winner : false;
        }
    }
}
