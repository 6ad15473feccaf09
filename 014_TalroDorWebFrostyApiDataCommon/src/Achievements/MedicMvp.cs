/*
 * Awards the medics MVP achievement when the player had the top finish in a medics elimination
 * match.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MedicMvp : MatchPlayerAchievementBase
    {
        public MedicMvp(SessionMode sessionMode)
            : base(AchievementType.MedicMvp, AchievementCategoryType.MedicsOverall, DisplayResources.MedicMvpDescription, 10, AchievementType.MedicsOverall, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // Both conditions must hold, and && short-circuits, so TopPlayerFinish is only read
            // when the mode matches.
            return gameMode == GameModeType.MedicsElimination && value.TopPlayerFinish;
        }
    }
}
