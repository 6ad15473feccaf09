/*
 * Drives one capture-point device in a domination match and mirrors its state for a bound view.
 * The constructor prepares two fixed configs: one lights the device with the match colors and one
 * turns it off. Active sends the first config and starts a one-second timer whose ticks cycle
 * ActiveTeamColor through those colors. Capture sends the winning team's color and stops the
 * cycling, and Deactivate sends the off config and clears the captured state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class MatchDominatorMole : BaseViewModel<MatchDominatorMole>
    {
        /// <summary>
        /// Black brush used as the neutral value for both color properties after a capture or
        /// deactivation.
        /// </summary>
        private static readonly Brush DefaultBrush = TeamColorUtility.ToBrush(TeamColor.Black);

        private readonly ServerDominationBucketConfig _activateServerDominationBucketConfig;
        private readonly ServerDominationBucketConfig _deactivateServerDominationBucketConfig;
        private readonly ILoadableDevice _loadableDevice;
        private readonly DispatcherTimer _activeTubeTimer;

        public MatchDominatorMole(ILoadableDevice loadableDevice, IEnumerable<DominationBucketColor> colors)
        {
            _activateServerDominationBucketConfig = new ServerDominationBucketConfig(loadableDevice.ZigbeeAddress, colors, true);
            _deactivateServerDominationBucketConfig = new ServerDominationBucketConfig(loadableDevice.ZigbeeAddress, DominationBucketColor.Off, true);
            _loadableDevice = loadableDevice;
            // Kept as a list so the tick handler can find the current color's position and step to
            // the next one.
            AvailableColors = colors.ToList();

            // A DispatcherTimer ticks on the dispatcher thread, so the handler can set bound
            // properties directly.
            _activeTubeTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            _activeTubeTimer.Tick += OnActiveTubeTimerTick;
        }

        public string Name => _loadableDevice.HostDeviceName;

        public bool IsCaptured
        {
            get { return GetValue(c => c.IsCaptured); }
            set { SetValue(c => c.IsCaptured, value); }
        }

        public Brush CapturedTeamColor
        {
            get { return GetValue(c => c.CapturedTeamColor); }
            set { SetValue(c => c.CapturedTeamColor, value); }
        }

        public Brush ActiveTeamColor
        {
            get { return GetValue(c => c.ActiveTeamColor); }
            set { SetValue(c => c.ActiveTeamColor, value); }
        }

        private List<DominationBucketColor> AvailableColors { get; set; }

        public bool IsEqualTo(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            return _loadableDevice.Equals(matchHostDeviceViewModel);
        }

        public void Capture(TeamColor capturedTeamColor)
        {
            DominationBucketColor dominationBucketColor = capturedTeamColor.ToDominationBucketColor();
            new ServerDominationBucketConfig(_loadableDevice.ZigbeeAddress, dominationBucketColor, true).SendRepeated(10, 5);
            IsCaptured = true;
            CapturedTeamColor = dominationBucketColor.ToTeamColor().ToBrush();
            ActiveTeamColor = DefaultBrush;
            // Stops the color cycling, so ActiveTeamColor stays at DefaultBrush while the device
            // is captured.
            _activeTubeTimer.Stop();
        }

        public void Deactivate()
        {
            IsCaptured = false;
            CapturedTeamColor = DefaultBrush;
            _deactivateServerDominationBucketConfig.SendRepeated();
        }

        public void Active()
        {
            IsCaptured = false;
            _activateServerDominationBucketConfig.SendRepeated(10, 5);
            _activeTubeTimer.Start();
        }

        private void OnActiveTubeTimerTick(object sender, EventArgs e)
        {
            // A color not in the list gives IndexOf -1, so the step lands on index 0. With colors
            // Red, Blue, Green, Blue steps to Green, and the default Black steps to Red.
            int index = AvailableColors.IndexOf(ActiveTeamColor.ToTeamColor().ToDominationBucketColor()) + 1;

            // Stepping past the last color wraps to the first, so Green steps back to Red.
            if (index >= AvailableColors.Count)
            {
                index = 0;
            }

            ActiveTeamColor = AvailableColors[index].ToTeamColor().ToBrush();
        }
    }
}
