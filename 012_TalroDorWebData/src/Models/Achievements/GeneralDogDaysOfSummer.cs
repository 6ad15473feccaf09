/*
 * Awards a holiday reservation achievement when SeasonHelper.IsInSummer reports the session's
 * local date as summer. The type is chosen by session mode.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralDogDaysOfSummer : ReservationAchievement
    {
        public GeneralDogDaysOfSummer(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.DogDaysOfSummer : AchievementType.PulseDogDaysOfSummer, AchievementCategoryType.Holiday, DisplayResources.GeneralDogDaysOfSummerDescription, 10, null, sessionMode)
        { }

        public override bool CheckComplete(ReservationAchievementTransportModel value, GameModeType gameMode)
        {
            // The check reads SessionDateLocal rather than SessionDate, and gameMode is ignored.
            return SeasonHelper.IsInSummer(value.SessionDateLocal);
        }
    }
}
