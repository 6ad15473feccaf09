/*
 * Tracks JudgeDredd wins across a player's match records. A record counts when its match's
 * GameModeType is JudgeDredd and Winner is set. Completion needs 10 such records, and
 * ApplyProgress stores the count in CurrentValue. The achievement and parent types are Simple or
 * Advanced depending on the session mode.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using System.Collections.Generic;
    using System.Linq;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JudgeDreddVeteran : MatchPlayerCollectionProgressAchievement
    {
        public JudgeDreddVeteran(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Simple
                    ? AchievementType.JudgeDreddVeteranSimple
                    : AchievementType.JudgeDreddVeteranAdvanced,
                AchievementCategoryType.JudgeDredd,
                DisplayResources.JudgeDreddVeteranDescription,
                10,
                sessionMode == SessionMode.Simple
                    ? AchievementType.JudgeDreddPlayedSimple
                    : AchievementType.JudgeDreddPlayedAdvanced,
                0,
                10,
                sessionMode)
        {
        }
        
        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            // The count is filtered by each record's own match mode, so losses and matches of
            // other modes add nothing; 9 wins fail and 10 pass.
            if (gameMode == GameModeType.JudgeDredd)
            {
                return playerMatches.Count(
                           p => p.MatchTeam.Match.GameModeType == GameModeType.JudgeDredd && p.Winner)
                       >= 10;
            }

            return false;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
        {
            // Computed for any current mode, using the same predicate as CheckComplete so progress
            // and completion agree.
            CurrentValue = playerMatches.Count(
                p => p.MatchTeam.Match.GameModeType == GameModeType.JudgeDredd && p.Winner);
        }
    }
}
