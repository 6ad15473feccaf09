/*
 * Completes a Juggernaut-category achievement for a player marked as a winner of a GrubHunt match;
 * the session mode picks the single-player or online type and the Juggernaut or JuggernautOnline
 * type that MasterJuggernaut also uses as its own.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    public class JuggernautVictory : MatchPlayerAchievementBase
    {
        public JuggernautVictory(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.JuggernautVictory : (AchievementType)Achievements.JuggernautVictoryOnline,
                AchievementCategoryType.Juggernaut,
                DisplayResources.JuggernautVictoryDescription,
                10,
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.Juggernaut : (AchievementType)Achievements.JuggernautOnline,
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // A win in any other game mode returns false.
            return gameMode == GameModeType.GrubHunt && matchPlayer.Winner;
        }
    }
}
