/*
 * Drives a domination box device during a match and answers the scoring rules that depend on its
 * role. The constructor builds the activate and deactivate Zigbee bucket configs once from the
 * host device view model; Activate and Deactivate only resend them. The rule methods compare a
 * shooter's flag state and team parent with this box's role and parent.
 */
using TalroDor.Mobile.Common;
using NAudio.CoreAudioApi;
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class MatchDominationBox
    {
        private readonly ServerDominationBucketConfig _activateServerDominationBucketConfig;
        private readonly ServerDominationBucketConfig _deactivateServerDominationBucketConfig;
        private readonly MatchHostDeviceViewModel _matchHostDeviceViewModel;

        /// <summary>
        /// The deactivate config is passed first, matching the private constructor's parameter
        /// order.
        /// </summary>
        public MatchDominationBox(MatchHostDeviceViewModel matchHostDeviceViewModel, IEnumerable<DominationBucketColor> dominationBucketColors)
            : this(GetDeactivateServerDominationBucketConfig(matchHostDeviceViewModel.ZigbeeAddress), GetActivateServerDominationBucketConfig(matchHostDeviceViewModel, dominationBucketColors), matchHostDeviceViewModel)
        {
        }

        private MatchDominationBox(ServerDominationBucketConfig deactivateServerDominationBucketConfig, ServerDominationBucketConfig activateServerDominationBucketConfig, MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            _deactivateServerDominationBucketConfig = deactivateServerDominationBucketConfig;
            _activateServerDominationBucketConfig = activateServerDominationBucketConfig;
            _matchHostDeviceViewModel = matchHostDeviceViewModel;
        }

        private bool IsAccessory
        {
            get { return _matchHostDeviceViewModel.RoleType == RoleType.Accessory; }
        }

        private bool IsCustom
        {
            get { return _matchHostDeviceViewModel.RoleType == RoleType.Custom; }
        }

        /// <summary>
        /// Custom boxes light in the supplied bucket colors and Accessory boxes in their parent's
        /// team color. Any other role gets null, so Activate is usable only for those two roles.
        /// </summary>
        private static ServerDominationBucketConfig GetActivateServerDominationBucketConfig(MatchHostDeviceViewModel matchHostDeviceViewModel, IEnumerable<DominationBucketColor> dominationBucketColors)
        {
            if (matchHostDeviceViewModel.RoleType == RoleType.Custom)
            {
                return new ServerDominationBucketConfig(matchHostDeviceViewModel.ZigbeeAddress, dominationBucketColors, true);
            }

            if (matchHostDeviceViewModel.RoleType == RoleType.Accessory)
            {
                var dominationBucketColor = matchHostDeviceViewModel.Parent.TeamColor.ToDominationBucketColor();
                return new ServerDominationBucketConfig(matchHostDeviceViewModel.ZigbeeAddress, dominationBucketColor, true);
            }

            return null;
        }

        private static ServerDominationBucketConfig GetDeactivateServerDominationBucketConfig(string zigbeeAddress)
        {
            // Deactivation sends black with the flag false.
            return new ServerDominationBucketConfig(zigbeeAddress, DominationBucketColor.Black, false);
        }

        public void Activate()
        {
            _activateServerDominationBucketConfig.SendRepeated(5, 10);
        }

        /// <summary>
        /// Same team means the shooter's Parent equals this box's Parent under ==.
        /// </summary>
        private bool IsOnShootersTeam(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            return _matchHostDeviceViewModel.Parent == matchHostDeviceViewModel.Parent;
        }

        public void Deactivate()
        {
            _deactivateServerDominationBucketConfig.SendRepeated();
        }
        #region D E V I C E   R U L E S
        /// <summary>
        /// Scores only for a flag carrier at an Accessory box of the carrier's own team.
        /// </summary>
        public bool CanShooterScoreReconRunPoint(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            return matchHostDeviceViewModel.IsCarryingFlag && IsAccessory && IsOnShootersTeam(matchHostDeviceViewModel);
        }

        /// <summary>
        /// Any shooter not already carrying a flag can capture at a Custom box, whatever its team.
        /// </summary>
        public bool CanShooterCaptureFlag(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            return !matchHostDeviceViewModel.IsCarryingFlag && IsCustom;
        }

        /// <summary>
        /// Escape depends only on team, not on role or flag state.
        /// </summary>
        public bool DidShooterEscape(MatchHostDeviceViewModel shooter)
        {
            return IsOnShootersTeam(shooter);
        }

        #endregion
    }
}
