/*
 * A view model for one match device, a domination tube or a pop-up target. It keeps prebuilt
 * Zigbee activate and deactivate commands chosen by device type. Activate, Capture and Deactivate
 * send those commands, update the bound capture state and colors, and report to the show event
 * service. While a device is active, a one-second timer cycles ActiveTeamColor through the colors
 * passed to the constructor. Capture stops that cycling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using TalroDor.Desktop.ViewModels.Shows;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Extensions;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels;

public class MatchDeviceMole : BaseViewModel<MatchDeviceMole>
{
    /// <summary>
    /// Neutral gray, used both as the no-team capture color and as the active color after a
    /// capture.
    /// </summary>
    private static readonly Brush DefaultBrush = PelbeNo.Common.Enums.TeamColor.Gray.ToBrush();

    private readonly ServerDominationBucketConfig _activateServerDominationBucketConfig;

    private readonly ServerTargetConfig _activateServerTargetConfig;
    private readonly PelbeNo.IO.Ports.Zigbee.Hail.ZigbeeHailCommand _activateServerDeviceConfig;
    private readonly DispatcherTimer _activeTubeTimer;
    private readonly ServerDominationBucketConfig _deactivateServerDominationBucketConfig;

    private readonly PelbeNo.IO.Ports.Zigbee.Hail.ZigbeeHailCommand _deactivateServerDeviceConfig;

    private readonly ServerTargetConfig _deactivateServerTargetConfig;
    private readonly MatchHostDeviceViewModel _loadableDevice;

    /// <summary>
    /// Resolved once per instance from the container; every call on it below uses ?. so that a null
    /// service is skipped.
    /// </summary>
    private readonly IShowEventService _showEventService = Container.GetObject<IShowEventService>();

    public MatchDeviceMole(MatchHostDeviceViewModel loadableDevice, IEnumerable<DominationBucketColor> colors)
    {
        // Tube commands: activation carries the full color list, and deactivation sends
        // DominationBucketColor.None.
        _activateServerDominationBucketConfig = new ServerDominationBucketConfig(loadableDevice.ZigbeeAddress,
                                                                                 colors, true);
        _deactivateServerDominationBucketConfig = new ServerDominationBucketConfig(loadableDevice.ZigbeeAddress,
            DominationBucketColor.None, true);


        _activateServerTargetConfig = new ServerTargetConfig(loadableDevice.ZigbeeAddress)
        {
            AcceptHitsTimeoutMs = uint.MaxValue,
            AcceptHitsFromUnknownSource = true,
            ContinueAcceptingHits = true
        };
        // Activation makes the target blink its LED with parameter uint.MaxValue and beep once;
        // the deactivate config below beeps too but switches the LED off.
        _activateServerTargetConfig.RequiresAcknowledgement = true;
        _activateServerTargetConfig.StartLEDMode = LEDMode.Blink;
        _activateServerTargetConfig.StartLEDParameter = uint.MaxValue;
        _activateServerTargetConfig.StartSpeakerMode = SpeakerMode.Beep;
        _activateServerTargetConfig.StartSpeakerParameter = 1;

        _deactivateServerTargetConfig = new ServerTargetConfig(loadableDevice.ZigbeeAddress)
        {
            AcceptHitsTimeoutMs = uint.MaxValue,
            AcceptHitsFromUnknownSource = true,
            ContinueAcceptingHits = true
        };
        _deactivateServerTargetConfig.RequiresAcknowledgement = true;
        _deactivateServerTargetConfig.StartLEDMode = LEDMode.Off;
        _deactivateServerTargetConfig.StartSpeakerMode = SpeakerMode.Beep;
        _deactivateServerTargetConfig.StartSpeakerParameter = 1;

        // Only DominationTube and PopUpTarget pick a command pair; for any other device type both
        // command fields stay null.
        switch (loadableDevice.DeviceType)
        {
            case PelbeNo.Common.Enums.DeviceType.DominationTube:
                _deactivateServerDeviceConfig = _deactivateServerDominationBucketConfig;
                _activateServerDeviceConfig = _activateServerDominationBucketConfig;
                break;
            case PelbeNo.Common.Enums.DeviceType.PopUpTarget:
                _deactivateServerDeviceConfig = _deactivateServerTargetConfig;
                _activateServerDeviceConfig = _activateServerTargetConfig;
                break;
        }


        _loadableDevice = loadableDevice;
        AvailableColors = colors.ToList();

        // The timer is created stopped; only Activate starts it, and only Capture stops it.
        _activeTubeTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1.0) };
        _activeTubeTimer.Tick += OnActiveTubeTimerTick;
    }


    public string Name => _loadableDevice.HostDeviceName;

    public bool IsCaptured
    {
        get => GetValue<bool>(c => c.IsCaptured);
        set => SetValue(c => c.IsCaptured, value);
    }

    public Brush CapturedTeamColor
    {
        get => GetValue<Brush>(c => c.CapturedTeamColor);
        set => SetValue(c => c.CapturedTeamColor, value);
    }


    public Brush ActiveTeamColor
    {
        get => GetValue<Brush>(c => c.ActiveTeamColor);
        set => SetValue(c => c.ActiveTeamColor, value);
    }

    private List<DominationBucketColor> AvailableColors { get; }
    public TeamColor CapturedTeamColorEnum { get; set; }


    /// <summary>
    /// Compares the wrapped device using its own Equals, not this wrapper.
    /// </summary>
    public bool IsEqualTo(MatchHostDeviceViewModel matchHostDeviceViewModel)
    {
        return _loadableDevice.Equals(matchHostDeviceViewModel);
    }

    /// <summary>
    /// The captured color comes from the shooter's parent team. A tube is sent a new command
    /// showing that color, while a target is sent its deactivate command.
    /// </summary>
    public void Capture(MatchHostDeviceViewModel shooter)
    {
        var capturedColor = shooter.Parent.TeamColor.ToDominationBucketColor();

        if (_loadableDevice.DeviceType == PelbeNo.Common.Enums.DeviceType.DominationTube)
        {
            var captureServerConfig = new ServerDominationBucketConfig(_loadableDevice.ZigbeeAddress,
                                                                       capturedColor, true);

            captureServerConfig.SendRepeated(10, 5);
            _showEventService?.OnDominationTakeover(shooter, _loadableDevice);
        }
        else
        {
            _deactivateServerDeviceConfig.SendRepeated(10, 5);

            _showEventService?.OnTargetCaptured(shooter, _loadableDevice);
        }

        // After any capture, the active color resets to gray and the timer stops, so the tube no
        // longer cycles colors.
        IsCaptured = true;
        CapturedTeamColor = capturedColor.ToTeamColor().ToBrush();

        CapturedTeamColorEnum = capturedColor.ToTeamColor();

        ActiveTeamColor = DefaultBrush;
        _activeTubeTimer.Stop();
    }

    /// <summary>
    /// Resets the capture state to gray with NotSet, then sends the deactivate command with
    /// SendRepeated's default arguments rather than the (10, 5) used elsewhere.
    /// </summary>
    public void Deactivate()
    {
        IsCaptured = false;
        CapturedTeamColor = DefaultBrush;
        CapturedTeamColorEnum = TeamColor.NotSet;
        _deactivateServerDeviceConfig.SendRepeated();

        if (_loadableDevice.DeviceType == PelbeNo.Common.Enums.DeviceType.DominationTube)
        {
            _showEventService?.OnDominationTubeDeactivated(_loadableDevice);
        }
        else
        {
            _showEventService?.OnTargetDeactivated(_loadableDevice);
        }
    }

    /// <summary>
    /// Clears IsCaptured but leaves CapturedTeamColor unchanged. Then it sends the activate command
    /// and starts color cycling.
    /// </summary>
    public void Activate()
    {
        IsCaptured = false;
        _activateServerDeviceConfig.SendRepeated(10, 5);
        _activeTubeTimer.Start();

        switch (_loadableDevice.DeviceType)
        {
            case PelbeNo.Common.Enums.DeviceType.DominationTube:
                _showEventService?.OnDominationTubeActivated(_loadableDevice);
                break;
            case PelbeNo.Common.Enums.DeviceType.PopUpTarget:
                _showEventService?.OnTargetActivated(_loadableDevice);
                break;
        }
    }

    /// <summary>
    /// Moves to the next color in AvailableColors, wrapping at the end. With [Red, Blue]: Red
    /// (index 0) becomes index 1 (Blue); Blue (index 1) gives 2, which is not below Count 2, so it
    /// wraps to 0 (Red). A current color not in the list gives IndexOf -1, so the result is 0, the
    /// first color.
    /// </summary>
    private void OnActiveTubeTimerTick(object sender, EventArgs e)
    {
        var activeColor = AvailableColors.IndexOf(ActiveTeamColor.ToTeamColor().ToDominationBucketColor()) + 1;
        // With an empty color list, Count is 0, so the index stays 0 and the indexer below throws
        // ArgumentOutOfRangeException.
        if (activeColor >= AvailableColors.Count)
            activeColor = 0;

        ActiveTeamColor = AvailableColors[activeColor].ToTeamColor().ToBrush();
    }
}
