/*
 * Awards a Juggernaut achievement when the player's TopPlayerFinish flag is set in a Juggernaut
 * match. The parent type passed to the base is the Juggernaut victory type, Simple or Advanced by
 * session mode, rather than a played type.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JuggernautMvp : MatchPlayerAchievementBase
    {
        public JuggernautMvp(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Simple
                    ? AchievementType.JuggernautMvpSimple
                    : AchievementType.JuggernautMvpAdvanced,
                AchievementCategoryType.Juggernaut,
                DisplayResources.JuggernautMvpDescription,
                10,
                sessionMode == SessionMode.Simple
                    ? AchievementType.JuggernautVictorySimple
                    : AchievementType.JuggernautVictoryAdvanced,
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // Winning is not checked, so a top finisher on the losing team still qualifies.
            return gameMode == GameModeType.Juggernaut && value.TopPlayerFinish;
        }
    }
}
