/*
 * Tracks GrubHunt wins across a player's match history and completes at ten. CheckComplete and
 * ApplyProgress use the same filter, checking each match's own game mode; the mode passed to
 * CheckComplete only gates completion.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    public class JuggernautVeteran : MatchPlayerCollectionProgressAchievement
    {
        public JuggernautVeteran(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.JuggernautVeteran : (AchievementType)Achievements.JuggernautVeteranOnline,
                AchievementCategoryType.Juggernaut,
                DisplayResources.JuggernautVeteranDescription,
                10,
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.Juggernaut : (AchievementType)Achievements.JuggernautOnline,
                0,
                10,
                sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            return gameMode == GameModeType.GrubHunt && playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.GrubHunt && p.Winner) >= 10;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
        {
            // The count is not capped: 12 wins gives 12, while 9 GrubHunt wins plus 3 wins in
            // other modes gives 9, and an empty history gives 0.
            this.CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.GrubHunt && p.Winner);
        }
    }
}
