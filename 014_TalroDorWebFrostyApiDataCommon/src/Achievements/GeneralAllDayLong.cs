/*
 * Rewards playing six sessions within one day, counted back from the player's latest played
 * reservation. A private helper computes that count, and both CheckComplete and ApplyProgress use
 * it, so progress and completion agree. The achievement type is the same for every session mode,
 * and gameMode and playerId are not used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralAllDayLong : ReservationProgressCollectionAchievement
    {
        public GeneralAllDayLong(SessionMode sessionMode) : base(AchievementType.GeneralAllDayLong, AchievementCategoryType.General, DisplayResources.GeneralAllDayLongDescription, 10, null, 0, 6, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<ReservationAchievementTransportModel> playerReservations, GameModeType gameMode, int playerId)
        {
            return GetReservationsWithin24HourPeriod(playerReservations) >= 6;
        }

        public override void ApplyProgress(IEnumerable<ReservationAchievementTransportModel> playerReservations)
        {
            CurrentValue = GetReservationsWithin24HourPeriod(playerReservations);
        }

        private static int GetReservationsWithin24HourPeriod(IEnumerable<ReservationAchievementTransportModel> playerReservations)
        {
            // Only reservations marked as played count, so booked but unplayed ones are dropped
            // before the window is anchored.
            var completedReservations = playerReservations.Where(x => x.HasPlayed).ToArray();
            // With no played reservations, Max would throw on the empty array, so zero is returned
            // first.
            if (!completedReservations.Any())
                return 0;

            // The window runs from one day before the latest played session, with its start
            // inclusive. A latest session at 20:00 on day 2 gives a start of 20:00 on day 1, so a
            // session at 20:00 on day 1 counts and one at 19:59 does not.
            var fromDate = completedReservations.Max(x => x.SessionDate).AddDays(-1);
            int total = completedReservations.Where(r => r.SessionDate >= fromDate).Count();
            return total;
        }
    }
}
