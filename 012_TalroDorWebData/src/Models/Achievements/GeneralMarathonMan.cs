/*
 * Chasing progress achievement over a player's reservation history, completed when at least 12
 * played sessions fall within the 31 days ending at the latest played session. CheckComplete and
 * ApplyProgress both call GetPlayedSessionCountInLastMonth, so the completion test and the stored
 * CurrentValue come from the same count. Progress runs from 0 to 12, and the General type is used
 * in every session mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class GeneralMarathonMan : ReservationProgressCollectionAchievement
    {
        public GeneralMarathonMan(SessionMode sessionMode) : base(AchievementType.GeneralMarathonMan, AchievementCategoryType.Chasing, DisplayResources.GeneralMarathonManDescription, 10,
            new AchievementType?(), 0, 12, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<ReservationAchievementTransportModel> playerReservations, GameModeType gameMode,
            int playerId)
        {
            return GetPlayedSessionCountInLastMonth(playerReservations) >= 12;
        }

        public override void ApplyProgress(IEnumerable<ReservationAchievementTransportModel> playerReservations)
        {
            CurrentValue = GetPlayedSessionCountInLastMonth(playerReservations);
        }

        /// <summary>
        /// The window is anchored on the latest played session, not on the current time. For
        /// example, if the latest session is on 31 March in a non-leap year, the cutoff is 28
        /// February at the same time of day. Every played session at or after that instant is
        /// counted, including the latest one.
        /// </summary>
        private static int GetPlayedSessionCountInLastMonth(IEnumerable<ReservationAchievementTransportModel> playerReservations)
        {
            var playedReservations = playerReservations.Where(x => x.HasPlayed).ToArray();

            // Returns 0 when no reservation has HasPlayed set, before Max is called, because Max
            // throws on an empty sequence.
            if (!playedReservations.Any())
            {
                return 0;
            }

            DateTime lastPlayedReservationDate = playedReservations.Max(x => x.SessionDate);

            DateTime oneMonthAgo = lastPlayedReservationDate.AddDays(-31);

            var sessionCountWithinOneMonth = playedReservations.Count(x => x.SessionDate >= oneMonthAgo);

            return sessionCountWithinOneMonth;
        }
    }
}
