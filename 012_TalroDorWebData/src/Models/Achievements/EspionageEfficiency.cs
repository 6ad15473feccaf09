/*
 * Awards an Espionage achievement to a winner whose kills divided by deaths is at least 4.
 * Tactical session mode picks the Tactical type and Tactical parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class EspionageEfficiency : MatchPlayerAchievementBase
    {
        public EspionageEfficiency(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.EspionageEfficiencyTactical : AchievementType.EspionageEfficiency, AchievementCategoryType.Espionage, DisplayResources.EspionageEfficiencyDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.EspionageTactical : AchievementType.Espionage, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode == GameModeType.Espionage && matchPlayer.Winner)
            {
                // With zero deaths the kill count stands in for the ratio, so no division by zero
                // happens. Both 4 kills with no deaths and 8 kills with 2 deaths qualify.
                var efficiency = matchPlayer.Deaths == 0 ? matchPlayer.Kills : matchPlayer.Kills / matchPlayer.Deaths;
                return efficiency >= 4;
            }

            return false;
        }
    }
}
