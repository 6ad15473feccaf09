/*
 * Awards an achievement for playing at least 12 sessions within one 31-day window, counted from a
 * player's reservation list. Completion and progress share one counting helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralMarathonMan : ReservationProgressCollectionAchievement
    {
        public GeneralMarathonMan(SessionMode sessionMode)
            : base(AchievementType.GeneralMarathonMan, AchievementCategoryType.General, DisplayResources.GeneralMarathonManDescription, 10,
                null, 0, 12, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<ReservationAchievementTransportModel> playerReservations, GameModeType gameMode, int playerId)
        {
            return GetPlayedSessionCountInLastMonth(playerReservations) >= 12;
        }

        public override void ApplyProgress(IEnumerable<ReservationAchievementTransportModel> playerReservations)
        {
            CurrentValue = GetPlayedSessionCountInLastMonth(playerReservations);
        }

        private static int GetPlayedSessionCountInLastMonth(IEnumerable<ReservationAchievementTransportModel> playerReservations)
        {
            // Only played reservations count. Materializing them once keeps the later Any, Max and
            // Count from re-enumerating the source.
            var arrReservations = playerReservations.Where(x => x.HasPlayed).ToArray();

            // An empty set returns 0 early, because Max throws on an empty sequence.
            if (!arrReservations.Any())
                return 0;

            var max = arrReservations.Max(x => x.SessionDate);

            // The window is anchored on the latest played session, not on today, and is inclusive.
            // A latest date of 31 March gives a cutoff of 28 February in a non-leap year, with the
            // time of day kept.
            var oneMonthAgo = max.AddDays(-31);

            var count = arrReservations.Count(x => x.SessionDate >= oneMonthAgo);

            return count;
        }
    }
}
