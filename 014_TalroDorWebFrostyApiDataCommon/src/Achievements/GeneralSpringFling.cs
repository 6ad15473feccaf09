/*
 * Completes for a reservation made in spring, as judged by SeasonHelper.IsInSpring on the
 * reservation's date and time.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralSpringFling : BaseHolidayReservationAchievement
    {
        public GeneralSpringFling(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Corporate ? AchievementType.GeneralCorporateSpringFling : AchievementType.GeneralSpringFling,
                AchievementCategoryType.Eccentric,
                DisplayResources.GeneralSpringFlingDescription,
                10,
                default(AchievementType?),
                sessionMode)
        {
            // The valid window spans from spring's start to summer's start as SeasonHelper gives
            // them. The completion check uses IsInSpring rather than these two bounds.
            ValidStartDate = SeasonHelper.SpringStartDateTime;
            ValidEndDate = SeasonHelper.SummerStartDateTime;
        }

        protected override bool CheckCompleteOn()
        {
            return SeasonHelper.IsInSpring(ReservationDateTime);
        }
    }
}
