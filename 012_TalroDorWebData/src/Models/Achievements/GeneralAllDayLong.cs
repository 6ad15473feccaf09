/*
 * Counts the played reservations that fall within the 24 hours ending at the player's latest
 * played session, and completes at six. CheckComplete and ApplyProgress share one static helper,
 * so progress and completion always report the same figure. The type is the same for both session
 * modes.
 */
using TalroDor.Web.Data.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralAllDayLong : ReservationProgressCollectionAchievement
    {
        public GeneralAllDayLong(SessionMode sessionMode) : base(AchievementType.AllDayLong, AchievementCategoryType.General, DisplayResources.GeneralAllDayLongDescription, 10, null, 0, 6, sessionMode)
        { }

        public override bool CheckComplete(IEnumerable<ReservationAchievementTransportModel> playerReservations, GameModeType gameMode, int playerId)
        {
            return GetReservationsWithin24HourPeriod(playerReservations) >= 6;
        }

        public override void ApplyProgress(IEnumerable<ReservationAchievementTransportModel> playerReservations)            
        {
            CurrentValue = GetReservationsWithin24HourPeriod(playerReservations);
        }

        /// <summary>
        /// Only reservations with HasPlayed are counted, and the window is anchored on the latest
        /// played SessionDate rather than slid across the history. For example, a latest session at
        /// 18:00 on day 2 gives an inclusive start of 18:00 on day 1, so a 17:59 session on day 1
        /// is left out.
        /// </summary>
        private static int GetReservationsWithin24HourPeriod(IEnumerable<ReservationAchievementTransportModel> playerReservations)
        {
            var reservations = playerReservations.Where(x => x.HasPlayed).ToArray();
            // Returning 0 for an empty set keeps Max from throwing on a sequence with no elements.
            if (!reservations.Any())
                return 0;

            var fromDate = reservations.Max(x => x.SessionDate).AddDays(-1);

            return reservations.Count(r => r.SessionDate >= fromDate);
        }
    }
}
