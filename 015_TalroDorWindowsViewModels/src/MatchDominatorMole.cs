/*
 * Tracks one dominator device and which team, if any, has captured it, and mirrors that state onto
 * the device as domination bucket colors over Zigbee. Capture records the team and, in a live
 * match, sends that team's color. Active sends the caller's color list, and Deactivate clears the
 * capture and sends Off. The team reference is the only changing state, and IsCaptured and
 * CaptureTeamColor read it.
 */
using System.Collections.Generic;
using System.Windows.Media;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using TalroDor.Windows.ViewModels.Extensions;
using PelbeNo.Windows.Extensions;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Interfaces;

using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;

namespace TalroDor.Windows.ViewModels
{
    public class MatchDominatorMole
    {
        private const int ActivateRepeatCount = 10;
        private const int ActivateDelay = 5;

        /// <summary>
        /// Shown by CaptureTeamColor while no team holds the device.
        /// </summary>
        private static readonly Brush DefaultBrush = TeamColor.Off.ToBrush();

        private readonly ServerDominationBucketConfig _activateServerDominationBucketConfig;
        private readonly ServerDominationBucketConfig _deactivateServerDominationBucketConfig;

        private readonly ILoadableDevice _loadableDevice;
        /// <summary>
        /// Null means uncaptured; set by Capture and cleared by Deactivate.
        /// </summary>
        private MatchTeamViewModel _matchTeamViewModel;
        private readonly MatchStandardPageViewModel _matchStandardPageViewModel;

        public MatchDominatorMole(ILoadableDevice loadableDevice, IEnumerable<DominationBucketColor> colors, MatchStandardPageViewModel matchStandardPageViewModel)
        {
            _activateServerDominationBucketConfig = new ServerDominationBucketConfig(loadableDevice.ZigbeeAddress, colors, true);
            _deactivateServerDominationBucketConfig = new ServerDominationBucketConfig(loadableDevice.ZigbeeAddress, DominationBucketColor.Off, true);
            _loadableDevice = loadableDevice;
            _matchStandardPageViewModel = matchStandardPageViewModel;
        }

        public string Name
        {
            get { return _loadableDevice.HostDeviceName; }
        }

        public bool IsCaptured
        {
            get { return _matchTeamViewModel != null; }
        }

        public Brush CaptureTeamColor
        {
            get { return IsCaptured ? _matchTeamViewModel.ColorBrush : DefaultBrush; }
        }

        public bool IsEqualTo(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            // Delegates to the device's own Equals with the view model as argument, so the result
            // depends on how that Equals is defined.
            var result = _loadableDevice.Equals(matchHostDeviceViewModel);
            return result;
        }

        public void Capture(MatchTeamViewModel matchTeamViewModel)
        {
            // The team is stored before the live check, so outside a live match the capture still
            // shows in IsCaptured and CaptureTeamColor but no command is sent.
            _matchTeamViewModel = matchTeamViewModel;

            var dominationBucketColor = matchTeamViewModel.Color.ToDominationBucketColor();
            if (!_matchStandardPageViewModel.IsLiveMatch)
            {
                return;
            }

            var serverDominationBucketConfig = new ServerDominationBucketConfig(_loadableDevice.ZigbeeAddress, dominationBucketColor, true);
            serverDominationBucketConfig.SendRepeated(ActivateRepeatCount, ActivateDelay);
        }

        public void Deactivate()
        {
            _matchTeamViewModel = null;
            // Sent whether or not the match is live, unlike Capture and Active.
            _deactivateServerDominationBucketConfig.SendRepeated();
        }

        public void Active()
        {
            if (_matchStandardPageViewModel.IsLiveMatch)
            {
                _activateServerDominationBucketConfig.SendRepeated(ActivateRepeatCount, ActivateDelay);
            }
        }
    }
}
