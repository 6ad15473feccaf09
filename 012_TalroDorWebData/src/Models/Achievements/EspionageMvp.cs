using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    /// <summary>
    /// Awards an Espionage achievement when the player has the top finish in an Espionage match,
    /// won or lost. Tactical session mode picks the Tactical type and Tactical parent.
    /// </summary>
    public class EspionageMvp : MatchPlayerAchievementBase
    {
        public EspionageMvp(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.EspionageMvpTactical : AchievementType.EspionageMvp, AchievementCategoryType.Espionage, DisplayResources.EspionageMvpDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.EspionageTactical : AchievementType.Espionage, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // The mode test short-circuits before the flag is read.
            return gameMode == GameModeType.Espionage && value.TopPlayerFinish;
        }
    }
}
