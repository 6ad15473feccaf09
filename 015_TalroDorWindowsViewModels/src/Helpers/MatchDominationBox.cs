/*
 * Drives one domination box device over Zigbee according to the role of the host device it wraps,
 * and answers scoring questions about shooters against it. The public constructor derives two
 * command configs up front: an activate config that depends on the role, and a deactivate config
 * that sets the box's color to Off. Activate sends its config repeatedly only while the match is
 * live; Deactivate sends regardless. The Can and Did queries combine the shooter's flag state with
 * this box's role and whether both devices share the same Parent.
 */
using System.Collections.Generic;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using TalroDor.Windows.ViewModels.Extensions;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Interfaces;

using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class MatchDominationBox
    {
        /// <summary>
        /// Passed with ActivateDelay to SendRepeated when activating; Deactivate relies on
        /// SendRepeated's own defaults instead.
        /// </summary>
        private const int ActivateRepeatCount = 10;
        private const int ActivateDelay = 5;

        private readonly ServerDominationBucketConfig _activateServerDominationBucketConfig;
        private readonly ServerDominationBucketConfig _deactivateServerDominationBucketConfig;
        private readonly MatchHostDeviceViewModel _matchHostDeviceViewModel;
        private MatchStandardPageViewModel _matchStandardPageViewModel;

        public MatchDominationBox(MatchHostDeviceViewModel matchHostDeviceViewModel, IEnumerable<DominationBucketColor> dominationBucketColors, MatchStandardPageViewModel matchStandardPageViewModel)
            : this(GetDeactivateServerDominationBucketConfig(matchHostDeviceViewModel), GetActivateServerDominationBucketConfig(matchHostDeviceViewModel, dominationBucketColors), matchHostDeviceViewModel, matchStandardPageViewModel)
        {
        }

        private MatchDominationBox(ServerDominationBucketConfig deactivateServerDominationBucketConfig, ServerDominationBucketConfig activateServerDominationBucketConfig, MatchHostDeviceViewModel matchHostDeviceViewModel, MatchStandardPageViewModel matchStandardPageViewModel)
        {
            _deactivateServerDominationBucketConfig = deactivateServerDominationBucketConfig;
            _activateServerDominationBucketConfig = activateServerDominationBucketConfig;
            _matchHostDeviceViewModel = matchHostDeviceViewModel;
            _matchStandardPageViewModel = matchStandardPageViewModel;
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
        /// A Custom box gets the whole caller-supplied color list, an Accessory box gets the single
        /// color converted from its Parent's Color, and any other role gets null.
        /// </summary>
        private static ServerDominationBucketConfig GetActivateServerDominationBucketConfig(MatchHostDeviceViewModel matchHostDeviceViewModel, IEnumerable<DominationBucketColor> dominationBucketColors)
        {
            if (matchHostDeviceViewModel.RoleType == RoleType.Custom)
            {
                return new ServerDominationBucketConfig(matchHostDeviceViewModel.ZigbeeAddress, dominationBucketColors, true);
            }

            if (matchHostDeviceViewModel.RoleType == RoleType.Accessory)
            {
                var dominationBucketColor = matchHostDeviceViewModel.Parent.Color.ToDominationBucketColor();
                return new ServerDominationBucketConfig(matchHostDeviceViewModel.ZigbeeAddress, dominationBucketColor, true);
            }

            return null;
        }

        private static ServerDominationBucketConfig GetDeactivateServerDominationBucketConfig(ILoadableDevice loadableDevice)
        {
            // Takes the host device as ILoadableDevice, since only its ZigbeeAddress is needed.
            return new ServerDominationBucketConfig(loadableDevice.ZigbeeAddress, DominationBucketColor.Off, false);
        }

        public void Activate()
        {
            if (_matchStandardPageViewModel.IsLiveMatch)
            {
                _activateServerDominationBucketConfig.SendRepeated(ActivateRepeatCount, ActivateDelay);
            }
        }

        private bool IsOnShootersTeam(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // Same team here means the two devices' Parent values compare equal with ==.
            var result = _matchHostDeviceViewModel.Parent == matchHostDeviceViewModel.Parent;
            return result;
        }

        public void Deactivate()
        {
            _deactivateServerDominationBucketConfig.SendRepeated();
        }

        public bool CanShooterScoreReconRunPoint(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // All three must hold: the shooter already captured the flag, this box is an
            // Accessory, and the shooter shares this box's Parent; a flag carrier at an Accessory
            // box with a different Parent gets false.
            var result = matchHostDeviceViewModel.CapturedTheFlag && IsAccessory && IsOnShootersTeam(matchHostDeviceViewModel);
            return result;
        }

        public bool CanShooterCaptureFlag(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // Only a Custom box lets a shooter who has not yet captured the flag take it.
            var result = !matchHostDeviceViewModel.CapturedTheFlag && IsCustom;
            return result;
        }

        public bool DidShooterEscape(MatchHostDeviceViewModel shooter)
        {
            return IsOnShootersTeam(shooter);
        }
    }
}
