/*
 * Grants an achievement when the player is the transaction owner of their own reservation and its
 * quantity is at least ten.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralDiscountDoubleCheck : ReservationAchievement
    {
        public GeneralDiscountDoubleCheck(SessionMode sessionMode) : base(AchievementType.GeneralDiscountDoubleCheck, AchievementCategoryType.General, DisplayResources.GeneralDiscountDoubleCheckDescription, 10, null, sessionMode)
        {
        }

        public override bool CheckComplete(ReservationAchievementTransportModel value, GameModeType gameMode)
        {
            // Both conditions are needed: quantity 10 owned by someone else fails, and quantity 9
            // owned by the player also fails.
            return value.TransactionOwnerId == value.PlayerId && value.ReservationQuantity >= 10;
        }
    }
}
