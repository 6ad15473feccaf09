/*
 * Holiday reservation achievement for a reservation that falls in summer as SeasonHelper defines
 * it.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralDogDaysOfSummer : BaseHolidayReservationAchievement
    {
        public GeneralDogDaysOfSummer(SessionMode sessionMode) : base(sessionMode == SessionMode.Solo ? AchievementType.GeneralDogDaysOfSummer : AchievementType.GeneralDogDaysOfSummerTag, AchievementCategoryType.Holidays, DisplayResources.GeneralDogDaysOfSummerDescription, 10, null, sessionMode)
        {
            // The valid window runs from the start of summer to the start of fall, both taken from
            // SeasonHelper.
            ValidStartDate = SeasonHelper.SummerStartDateTime;
            ValidEndDate = SeasonHelper.FallStartDateTime;
        }

        protected override bool CheckCompleteOn()
        {
            // The full date and time, not just the date, is passed to SeasonHelper.
            return SeasonHelper.IsInSummer(ReservationDateTime);
        }
    }
}
