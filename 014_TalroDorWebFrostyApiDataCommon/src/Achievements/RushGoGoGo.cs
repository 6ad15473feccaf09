/*
 * Grants a Rush-mode achievement to the player who made their team's earliest Dom1 equipment hit,
 * shared among everyone who hit in that same second.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class RushGoGoGo : MatchPlayerAchievementBase
    {
        public RushGoGoGo(SessionMode sessionMode)
            : base(AchievementType.RushGoGoGo,
                AchievementCategoryType.MatchModeRush,
                DisplayResources.RushGoGoGoDescription,
                10,
                AchievementType.RushAssault,
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // Players with no Rush captures are rejected before the team's events are scanned.
            if (gameMode != GameModeType.Rush || value.ShotsHitRushCaptures == 0)
                return false;

            // Gathers Dom1 hits from every teammate, this player included, and sorts them by
            // SecondsFromStart so the first element is the team's earliest.
            List<MatchEventHitEquipmentTransportModel> hits =
                value.MatchTeam.MatchPlayers.SelectMany(x =>
                        x.MatchEvents.OfType<MatchEventHitEquipmentTransportModel>().Where(e => e.HitLocation == DeviceHitLocation.Dom1))
                        .OrderBy(x => x.SecondsFromStart)
                        .ToList();

            MatchEventHitEquipmentTransportModel firstDomTubeHit = hits.FirstOrDefault();

            if (firstDomTubeHit == null)
                return false;

            // Ties count: with hits at 42, 42 and 57 seconds, both players hitting at 42 qualify,
            // matched by PlayerId.
            IEnumerable<MatchEventHitEquipmentTransportModel> hitsDuringFirstSecond = hits.Where(x => x.SecondsFromStart == firstDomTubeHit.SecondsFromStart);

            return hitsDuringFirstSecond.Any(x => x.MatchPlayer.PlayerId == value.PlayerId);
        }
    }
}
