/*
 * Grants the Swat MVP achievement when the player has TopPlayerFinish in a BombsAway match. The
 * session mode switches only the achievement type and its match-played type; the category and
 * description stay fixed.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class SwatMvp : MatchPlayerAchievementBase
    {
        public SwatMvp (SessionMode sessionMode)
            : base   (
                        sessionMode == SessionMode.Live ? AchievementType.SwatMvp : AchievementType.BombsAwayMvp,
                        AchievementCategoryType.BombsAway,
                        DisplayResources.SwatMvpDescription,
                        10,
                        sessionMode == SessionMode.Live ? AchievementType.SwatMatchPlayed : AchievementType.BombsAwayMatchPlayed,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // TopPlayerFinish is returned as given, without checking whether the team won.
            return gameMode == GameModeType.BombsAway ? value.TopPlayerFinish : false;
        }
    }
}
