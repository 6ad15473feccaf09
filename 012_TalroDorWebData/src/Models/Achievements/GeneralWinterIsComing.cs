/*
 * Special-events achievement, worth 10, completed when SeasonHelper places the reservation's local
 * session date in fall. Tactical mode selects the General type and other modes the School type.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class GeneralWinterIsComing : ReservationAchievement
    {
        public GeneralWinterIsComing(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.GeneralWinterIsComing : AchievementType.SchoolWinterIsComing, AchievementCategoryType.SpecialEvents, DisplayResources.GeneralWinterIsComingDescription, 10, new AchievementType?(), sessionMode)
        {
        }

        public override bool CheckComplete(ReservationAchievementTransportModel value, GameModeType gameMode)
        {
            // The reservation must not be null here; this class does not have the null guard of
            // the holiday base class.
            return SeasonHelper.IsInFall(value.SessionDateLocal);
        }
    }
}
