/*
 * Chasing achievement, worth 10, completed by any reservation whose GroupName is neither null nor
 * empty; the date and the game mode play no part. Tactical mode selects the General type and other
 * modes the School type.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class GeneralSafetyInNumbers : ReservationAchievement
    {
        public GeneralSafetyInNumbers(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.GeneralSafetyInNumbers : AchievementType.SchoolSafetyInNumbers, AchievementCategoryType.Chasing, DisplayResources.GeneralSafetyInNumbersDescription, 10, new AchievementType?(), sessionMode)
        {
        }

        public override bool CheckComplete(ReservationAchievementTransportModel reservation, GameModeType gameMode)
        {
            // A group name made only of whitespace counts as set, because IsNullOrEmpty does not
            // trim. The reservation itself must not be null.
            return !string.IsNullOrEmpty(reservation.GroupName);
        }
    }
}
