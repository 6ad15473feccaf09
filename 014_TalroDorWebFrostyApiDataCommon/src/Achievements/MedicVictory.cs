/*
 * Awards 10 points in the medics category to a player whose side won a medics elimination match.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MedicVictory : MatchPlayerAchievementBase
    {
        public MedicVictory(SessionMode sessionMode)
            : base(AchievementType.MedicsVictory, AchievementCategoryType.MedicsOverall, DisplayResources.MedicsVictoryDescription, 10, AchievementType.MedicsOverall, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // Other modes return false before Winner is read, so a win elsewhere does not count.
            if (gameMode != GameModeType.MedicsElimination)
            {
                return false;
            }

            return matchPlayer.Winner;
        }
    }
}
