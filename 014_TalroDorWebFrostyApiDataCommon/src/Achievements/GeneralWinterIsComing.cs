/*
 * Completes for a reservation made in fall, as judged by SeasonHelper.IsInFall on the
 * reservation's date and time.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralWinterIsComing : BaseHolidayReservationAchievement
    {
        public GeneralWinterIsComing(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Corporate ? AchievementType.GeneralCorporateWinterIsComing : AchievementType.GeneralWinterIsComing,
                AchievementCategoryType.Eccentric,
                DisplayResources.GeneralWinterIsComingDescription,
                10,
                default(AchievementType?),
                sessionMode)
        {
            // The valid window runs from fall's start to winter's start as SeasonHelper gives
            // them. The completion check relies on IsInFall, not on these bounds.
            ValidStartDate = SeasonHelper.FallStartDateTime;
            ValidEndDate = SeasonHelper.WinterStartDateTime;
        }

        protected override bool CheckCompleteOn()
        {
            return SeasonHelper.IsInFall(ReservationDateTime);
        }
    }
}
