/*
 * Awards a per-match Espionage achievement to a winner with zero deaths and at least five kills.
 * The constructor picks the Tactical or Pulse type, description and Veteran type by session mode,
 * and any mode other than Tactical takes the Pulse values.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class EspionageUndying : MatchPlayerAchievementBase
    {
        public EspionageUndying(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.Espionage0DeathsPerGame : AchievementType.PulseEspionage0DeathsPerGame, AchievementCategoryType.GameModeMission, sessionMode == SessionMode.Tactical ? DisplayResources.EspionageUndyingDescription : DisplayResources.EspionageIronManDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.EspionageVeteran : AchievementType.PulseEspionageVeteran, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // All four conditions must hold. A win with 5 kills and 0 deaths completes, while 4
            // kills or a single death fails.
            return gameMode == GameModeType.Espionage && matchPlayer.Winner && matchPlayer.Deaths == 0 && matchPlayer.Kills >= 5;
        }
    }
}
