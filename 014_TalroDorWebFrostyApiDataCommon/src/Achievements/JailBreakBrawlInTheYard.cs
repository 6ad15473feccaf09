/*
 * Awards the JailBreak achievement when every player on the given player's team has at least one
 * hit event whose equipment device type is a domination box. The check is built from three
 * predicates nested through LINQ All and Any. The game mode is tested first, so team data is only
 * walked for JailBreak matches.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using System.Linq;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;
    
    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JailBreakBrawlInTheYard : MatchPlayerAchievementBase
    {
        public JailBreakBrawlInTheYard(SessionMode sessionMode)
            : base(AchievementType.JailBreakBrawlInTheYard, AchievementCategoryType.JailBreak, DisplayResources.JailBreakBrawlInTheYardDescription, 10, AchievementType.JailBreakPlayed, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
        {
            return GameModeType.JailBreak.Equals(gameModeType) && AllMatchPlayersOnPlayersMatchTeamHitDominiationBox(matchPlayer);
        }

        private bool AllMatchPlayersOnPlayersMatchTeamHitDominiationBox(MatchPlayerTransportModel matchPlayer)
        {
            // All returns true for a team with no players, so an empty team passes.
            return matchPlayer.MatchTeam.MatchPlayers.All(AnyMatchEventHitEquipmentsAreDominiationBox);
        }

        private bool AnyMatchEventHitEquipmentsAreDominiationBox(MatchPlayerTransportModel matchPlayer)
        {
            return matchPlayer.MatchEventHitEquipments.Any(MatchEventHitEquipmentDeviceTypeIsDominationBox);
        }

        private bool MatchEventHitEquipmentDeviceTypeIsDominationBox(MatchEventHitEquipmentTransportModel matchEventHitEquipment)
        {
            return DeviceType.DominationBox.Equals(matchEventHitEquipment.EquipmentDeviceType);
        }
    }
}
