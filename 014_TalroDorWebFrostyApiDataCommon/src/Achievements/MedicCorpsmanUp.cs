/*
 * Awards 10 points in the medics category to a player who played the medic role in a medics
 * elimination match.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MedicCorpsmanUp : MatchPlayerAchievementBase
    {
        public MedicCorpsmanUp(SessionMode sessionMode)
            : base(AchievementType.MedicCorpsemanUp, AchievementCategoryType.MedicsOverall, DisplayResources.MedicCorpsemanUpDescription, 10, AchievementType.MedicsOverall, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // Any other game mode fails before the role is read, so a medic in a different mode
            // earns nothing here.
            if (gameMode != GameModeType.MedicsElimination)
            {
                return false;
            }

            return matchPlayer.RoleType == RoleType.Medic;
        }
    }
}
