/*
 * Tracks medics elimination wins across a player's matches on a 0 to 10 progress scale.
 * ApplyProgress stores the count of winning medics elimination matches as the current value.
 * CheckComplete passes once that count reaches 10.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using System.Collections.Generic;
    using System.Linq;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MedicVeteran : MatchPlayerCollectionProgressAchievement
    {
        public MedicVeteran(SessionMode sessionMode)
            : base(AchievementType.MedicsVeteran, AchievementCategoryType.MedicsOverall, DisplayResources.MedicsVeteranDescription, 10, AchievementType.MedicsOverall, 0, 10, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            // The current mode must also be medics elimination, so ten past wins do not complete
            // it while another mode is being evaluated.
            return gameMode == GameModeType.MedicsElimination && playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.MedicsElimination && p.Winner) >= 10;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
        {
            // Counts wins by each match's own game mode, not the current one; an empty sequence
            // gives 0.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.MedicsElimination && p.Winner);
        }
    }
}
