/*
 * Completes a special-events reservation achievement, worth 10, when SeasonHelper places the
 * reservation's local session date in winter. Tactical session mode selects the General type and
 * any other mode selects the School type.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralLicenseToChill : ReservationAchievement
    {
        public GeneralLicenseToChill(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.GeneralLicenseToChill : AchievementType.SchoolLicenseToChill, AchievementCategoryType.SpecialEvents, DisplayResources.GeneralLicenseToChillDescription, 10, new AchievementType?(), sessionMode)
        {
        }

        public override bool CheckComplete(ReservationAchievementTransportModel value, GameModeType gameMode)
        {
            // The reservation must not be null here, because SessionDateLocal is read from it
            // directly.
            return SeasonHelper.IsInWinter(value.SessionDateLocal);
        }
    }
}
