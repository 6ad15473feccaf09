/*
 * Completes in a JailBreak match when every player listed on the given player's own team has at
 * least one hit-equipment event against a DominationBox device. The checks nest in three levels:
 * All over the team's MatchPlayers, then Any over each teammate's MatchEventHitEquipments, then a
 * comparison of EquipmentDeviceType.
 */
using System;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class JailBreakBrawlInTheYard : MatchPlayerAchievementBase
    {
        #region Constructor
        public JailBreakBrawlInTheYard(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.JailBreakBrawlInTheYard, Common.Enums.AchievementCategoryType.JailBreak, DisplayResources.JailBreakBrawlInTheYardDescription, 10, Common.Enums.AchievementType.MasterJailBreak, sessionMode)
        {
        }
        #endregion Constructor

        #region Public Methods
        public override Boolean CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            // No role or win condition applies; only the mode and the team-wide device test
            // decide.
            return gameModeType.Equals(GameModeType.JailBreak) &&
                   this.AllMatchPlayersOnPlayersMatchTeamHitDominiationBox(matchPlayer);
        }
        #endregion Public Methods

        #region Private Methods
        private Boolean AllMatchPlayersOnPlayersMatchTeamHitDominiationBox(MatchPlayer matchPlayer)
        {
            // All returns true on an empty sequence, so a team with no listed players passes. A
            // single teammate without a DominationBox hit fails the whole team.
            return matchPlayer.MatchTeam.MatchPlayers.All(this.AnyMatchEventHitEquipmentsAreDominiationBox);
        }

        private Boolean AnyMatchEventHitEquipmentsAreDominiationBox(MatchPlayer matchPlayer)
        {
            // Any stops at the first matching event, and a teammate with an empty list yields
            // false.
            return matchPlayer.MatchEventHitEquipments.Any(this.MatchEventHitEquipmentDeviceTypeIsDominationBox);
        }

        private Boolean MatchEventHitEquipmentDeviceTypeIsDominationBox(MatchEventHitEquipment matchEventHitEquipment)
        {
            return matchEventHitEquipment.EquipmentDeviceType.Equals(DeviceType.DominationBox);
        }
        #endregion Private Methods
    }
}
