/*
 * Special-events achievement, worth 10, completed when SeasonHelper places the reservation's local
 * session date in spring. Tactical mode selects the General type and other modes the School type.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralSpringFling : ReservationAchievement
    {
        public GeneralSpringFling(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.GeneralSpringFling : AchievementType.SchoolSpringFling, AchievementCategoryType.SpecialEvents, DisplayResources.GeneralSpringFlingDescription, 10, new AchievementType?(), sessionMode)
        {
        }

        public override bool CheckComplete(ReservationAchievementTransportModel value, GameModeType gameMode)
        {
            // The reservation must not be null, because SessionDateLocal is read from it directly.
            return SeasonHelper.IsInSpring(value.SessionDateLocal);
        }
    }
}
