/*
 * Grants a one-match achievement for any Espionage win. The session mode selects the Solo or Tag
 * achievement type and the elite type passed to the base, while the description is shared.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class EspionageVictory : MatchPlayerAchievementBase
    {
        public EspionageVictory(SessionMode sessionMode) : base(sessionMode == SessionMode.Solo ? AchievementType.EspionageVictory : AchievementType.EspionageVictoryTag, AchievementCategoryType.Game, DisplayResources.EspionageVictoryDescription, 10, sessionMode == SessionMode.Solo ? AchievementType.EspionageEliteExpert : AchievementType.EspionageEliteExpertTag, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // Kills, deaths and duration are ignored, so only the mode and the win flag decide.
            return gameMode == GameModeType.Espionage && matchPlayer.Winner;
        }
    }
}
