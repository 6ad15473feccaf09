/*
 * Grants the thug-life achievement for a BombsAway win with zero deaths while playing the Shooter
 * role. The session mode switches only the achievement type and its match-played type.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class SwatThugLife : MatchPlayerAchievementBase
    {
        public SwatThugLife (SessionMode sessionMode)
            : base   (sessionMode == SessionMode.Live ? AchievementType.SwatThugLife : AchievementType.BombsAwayThugLife,
                        AchievementCategoryType.BombsAway,
                        DisplayResources.SwatThugLifeDescription,
                        10,
                        sessionMode == SessionMode.Live ? AchievementType.SwatMatchPlayed : AchievementType.BombsAwayMatchPlayed,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // All four conditions must hold. A winning Shooter with one death, or a deathless
            // winning Operator, does not qualify.
            return gameMode == GameModeType.BombsAway && value.Winner && value.Deaths == 0 && value.RoleType == RoleType.Shooter;
        }
    }
}
