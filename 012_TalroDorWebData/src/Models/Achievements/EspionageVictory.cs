/*
 * Awards a per-match achievement for any win in Espionage mode. The achievement and Veteran types
 * are chosen by session mode.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class EspionageVictory : MatchPlayerAchievementBase
    {
        public EspionageVictory(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.EspionageVictory : AchievementType.PulseEspionageVictory, AchievementCategoryType.GameModeMission, DisplayResources.EspionageVictoryDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.EspionageVeteran : AchievementType.PulseEspionageVeteran, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // A win in any other mode never counts, so the mode is tested before Winner is read.
            if (gameMode != GameModeType.Espionage)
                return false;

            return matchPlayer.Winner;
        }
    }
}
