/*
 * Awards a reservation achievement for any non-null reservation, so every reservation that reaches
 * this check completes it. The type is chosen by session mode.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralJoinTheRanks : ReservationAchievement
    {
        public GeneralJoinTheRanks(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.JoinTheRanks : AchievementType.PulseJoinTheRanks, AchievementCategoryType.General, DisplayResources.GeneralJoinTheRanksDescription, 10, null, sessionMode)
        {
        }

        public override bool CheckComplete(ReservationAchievementTransportModel reservation, GameModeType gameMode)
        {
            // Nothing about the reservation or the game mode is inspected beyond the null test.
            return reservation != null;
        }
    }
}
