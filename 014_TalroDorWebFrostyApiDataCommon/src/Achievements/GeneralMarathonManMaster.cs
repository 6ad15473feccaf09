/*
 * Awards an achievement once a player has played 100 sessions in total, with no time window. It
 * counts the played reservations in whatever list it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralMarathonManMaster : ReservationProgressCollectionAchievement
    {
        public GeneralMarathonManMaster(SessionMode sessionMode)
            : base(
                AchievementType.GeneralMarathonManMaster, AchievementCategoryType.General,
                DisplayResources.GeneralMarathonManMasterDescription, 10, null, 0, 100, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<ReservationAchievementTransportModel> playerReservations, GameModeType gameMode, int playerId)
        {
            return GetPlayedSessionCount(playerReservations) >= 100;
        }

        public override void ApplyProgress(IEnumerable<ReservationAchievementTransportModel> playerReservations)
        {
            CurrentValue = GetPlayedSessionCount(playerReservations);
        }

        private static int GetPlayedSessionCount(IEnumerable<ReservationAchievementTransportModel> playerReservations)
        {
            // Unplayed reservations are skipped and the count is uncapped: 130 played sessions
            // reports 130 as progress, and an empty list gives 0.
            var count = playerReservations.Count(x => x.HasPlayed);

            return count;
        }
    }
}
