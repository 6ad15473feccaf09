/*
 * Grants an achievement for a reservation that has no group name, with the session mode choosing
 * the Solo or Tag achievement type.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralArmyOfOne : ReservationAchievement
    {
        public GeneralArmyOfOne(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Solo ? AchievementType.GeneralArmyOfOne : AchievementType.GeneralArmyOfOneTag, AchievementCategoryType.General, DisplayResources.GeneralArmyOfOneDescription, 10, null, sessionMode)
        {
        }

        public override bool CheckComplete(ReservationAchievementTransportModel reservation, GameModeType gameMode)
        {
            // A null reservation yields false instead of throwing, and both null and empty group
            // names count as having no group.
            return reservation != null && string.IsNullOrEmpty(reservation.GroupName);
        }
    }
}
