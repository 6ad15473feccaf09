/*
 * Grants a Rush-mode achievement when every player on the team made at least three Dom1 equipment
 * hits in the match.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class RushNoMercy : MatchPlayerAchievementBase
    {
        public RushNoMercy(SessionMode sessionMode)
            : base(AchievementType.RushNoMercy,
                AchievementCategoryType.MatchModeRush,
                DisplayResources.RushNoMercyDescription,
                10,
                AchievementType.RushAssault,
                sessionMode)
        {
        }
        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Rush) 
                return false;

            // Groups the team's Dom1 hits by each event's MatchPlayerId, giving one group per
            // player with at least one such hit.
            List<IGrouping<Guid, MatchEventHitEquipmentTransportModel>> capsByPlayer =
                value.MatchTeam.MatchPlayers.SelectMany(x =>
                       x.MatchEvents.OfType<MatchEventHitEquipmentTransportModel>().Where(e => e.HitLocation == DeviceHitLocation.Dom1))
                       .GroupBy(x => x.MatchPlayerId)
                       .ToList();

            // The group count must equal the roster size, so a player without hits fails it; four
            // players hitting 3, 5, 3 and 4 times gives true, and 3, 5, 2, 4 gives false.
            return capsByPlayer.Count == value.MatchTeam.MatchPlayers.Count && capsByPlayer.All(x => x.Count() >= 3);
        }
    }
}
