/*
 * Drives a single wireless target over the Zigbee Hail protocol while taking the same RS485 enum
 * arguments that the wired target uses. UpdateState stores both the start and on-hit settings,
 * translates them through the helper methods into a ServerTargetConfig, and sends it.
 * UpdateStateToHit resends a config built from those stored fields, so it relies on UpdateState
 * having run first. Hits are not polled: IsHit only reads LastHitGunId, and status and version are
 * requested through SendStatusRequest and applied through UpdateVersion. The ILoadableDevice
 * members return fixed values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.RS485.Target.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using RS485 = PelbeNo.IO.Ports.RS485;
using LEDMode = PelbeNo.IO.Ports.Zigbee.Hail.Enums.LEDMode;
using SpeakerMode = PelbeNo.IO.Ports.Zigbee.Hail.Enums.SpeakerMode;

namespace TalroDor.Desktop.ViewModels
{
    public class TargetWirelessViewModel : TargetViewModel,
        IPingableDevice, ILoadableDevice
    {
        /// <summary>
        /// Start settings from the latest UpdateState. The helpers fall back to them when they
        /// translate an Off mode, and UpdateStateToHit resends them.
        /// </summary>
        private RS485.Target.Enums.SpeakerMode _currentSpeakerMode = RS485.Target.Enums.SpeakerMode.Off;
        private byte _currentSpeakerParameter = 0;
        private RS485.Target.Enums.LEDMode _currentLEDMode;
        private byte _currentLEDParameter = 0;
        private uint _currentHitTimeoutMilliseconds = 0;
        /// <summary>
        /// On-hit settings from the latest UpdateState, resent by UpdateStateToHit.
        /// </summary>
        private IRState _onHitIRState;
        private RS485.Target.Enums.SpeakerMode _onHitSpeakerMode;
        private byte _onHitSpeakerParameter;
        private RS485.Target.Enums.LEDMode _onHitLEDMode;
        private byte _onHitLEDParameter;

        public TargetWirelessViewModel(ArmoryDevice target, ICommand deleteTargetCommand) : base(target, deleteTargetCommand)
        {
        }

        public override DeviceType DeviceType => DeviceType.TargetWireless;

        public override DeviceConnectionStatus ConnectionStatus
        {
            get => this.GetValue(c => c.ConnectionStatus);
            set
            {
                // RealConnectionStatus keeps the raw value, while ConnectionStatus shows
                // ConnectingException as Good.
                this.RealConnectionStatus = value;
                if (value == DeviceConnectionStatus.ConnectingException) value = DeviceConnectionStatus.Good;
                this.SetValue(c => c.ConnectionStatus, value);
            }
        }

        public DeviceConnectionStatus RealConnectionStatus { get; set; }

        /// <summary>
        /// IPingableDevice sees Address as its Zigbee address.
        /// </summary>
        string IPingableDevice.ZigbeeAddress => this.Address;
        public string CurrentZigbeeAddress => this.ZigbeeAddress;

        public bool IsReloadingMission { get; set; }

        public int DeviceRequestAttempts { get; set; }

        public bool CanStartDead { get; set; }

        public override bool UpdateState(IRState irState, RS485.Target.Enums.LEDMode startLEDMode, byte startLEDParameter,
            RS485.Target.Enums.SpeakerMode startSpeakerMode, byte startSpeakerParameter, IRState onHitIRState, RS485.Target.Enums.LEDMode onHitLEDMode,
            byte onHitLEDParameter, RS485.Target.Enums.SpeakerMode onHitSpeakerMode, byte onHitSpeakerParameter,
            uint hitTimeoutMilliseconds = uint.MaxValue)
        {
            // Stored so that UpdateStateToHit can resend the same timeout; the default
            // uint.MaxValue is passed through unchanged.
            this._currentHitTimeoutMilliseconds = hitTimeoutMilliseconds;

            // A start mode of Off is stored as Flicker, which GetLEDMode translates to Off, so
            // after this line _currentLEDMode is never Off and an on-hit Off falls back to the
            // start mode. Example: start Lit with on-hit Off gives OnHitLEDMode On.
            this._currentLEDMode = startLEDMode == RS485.Target.Enums.LEDMode.Off ? RS485.Target.Enums.LEDMode.Flicker : startLEDMode;
            this._currentLEDParameter = startLEDParameter;
            this._currentSpeakerMode = startSpeakerMode;
            this._currentSpeakerParameter = startSpeakerParameter;

            this._onHitIRState = onHitIRState;
            this._onHitLEDMode = onHitLEDMode;
            this._onHitLEDParameter = onHitLEDParameter;
            this._onHitSpeakerMode = onHitSpeakerMode;
            this._onHitSpeakerParameter = onHitSpeakerParameter;

            // SessionId is 0 here, whereas UpdateStateToHit uses the view model's SessionId.
            ServerTargetConfig request = new ServerTargetConfig(this.Address)
            {
                SessionId = 0,
                AcceptHitsFromUnknownSource = irState == IRState.AcceptOnce,
                AcceptHitsTimeoutMs = hitTimeoutMilliseconds,
                StartLEDMode = this.GetLEDMode(startLEDMode),
                StartLEDParameter = this.GetLEDModeParameter(startLEDMode, startLEDParameter),
                StartSpeakerMode = this.GetSpeakerMode(startSpeakerMode),
                StartSpeakerParameter = this.GetSpeakerModeParameter(startSpeakerMode, startSpeakerParameter),
                OnHitLEDMode = this.GetLEDMode(onHitLEDMode),
                OnHitLEDParameter = this.GetLEDModeParameter(onHitLEDMode, onHitLEDParameter),
                OnHitSpeakerMode = this.GetSpeakerMode(onHitSpeakerMode),
                OnHitSpeakerParameter = this.GetSpeakerModeParameter(onHitSpeakerMode, onHitSpeakerParameter),
            };
            // The send result is not read, so this method returns true whenever no exception
            // occurs.
            request.Send();
            this.MonitorHitState = irState == IRState.AcceptOnce;
            return true;
        }

        public override bool UpdateStateToHit()
        {
            // Only an AcceptOnce on-hit state rearms the target: it resends the stored start and
            // on-hit settings with hits accepted and the stored timeout. Any other state just
            // stops monitoring and sends nothing.
            if (this._onHitIRState == IRState.AcceptOnce)
            {
                ServerTargetConfig request = new ServerTargetConfig(this.Address)
                {
                    SessionId = this.SessionId,
                    AcceptHitsFromUnknownSource = true,
                    AcceptHitsTimeoutMs = this._currentHitTimeoutMilliseconds,
                    StartLEDMode = this.GetLEDMode(this._currentLEDMode),
                    StartLEDParameter = this.GetLEDModeParameter(this._currentLEDMode, this._currentLEDParameter),
                    StartSpeakerMode = this.GetSpeakerMode(this._currentSpeakerMode),
                    StartSpeakerParameter = this.GetSpeakerModeParameter(this._currentSpeakerMode,
                        this._currentSpeakerParameter),
                    OnHitLEDMode = this.GetLEDMode(this._onHitLEDMode),
                    OnHitLEDParameter = this.GetLEDModeParameter(this._onHitLEDMode, this._onHitLEDParameter),
                    OnHitSpeakerMode = this.GetSpeakerMode(this._onHitSpeakerMode),
                    OnHitSpeakerParameter = this.GetSpeakerModeParameter(this._onHitSpeakerMode,
                        this._onHitSpeakerParameter),
                };
                request.Send();
                this.MonitorHitState = true;
            }
            else
            {
                this.MonitorHitState = false;
            }

            return true;
        }

        #region Helpers

        /// <summary>
        /// Maps an RS485 LED mode to the Hail one. Off reuses the stored start mode and recurses at
        /// most once, since that call is made only when the stored mode is not Off. Flicker becomes
        /// Off; Flash, Blink and FadeInOut become Flash; Lit becomes On; any other value throws.
        /// </summary>
        private LEDMode GetLEDMode(RS485.Target.Enums.LEDMode ledMode)
        {
            switch (ledMode)
            {
                case RS485.Target.Enums.LEDMode.Off:
                    return this._currentLEDMode != RS485.Target.Enums.LEDMode.Off ? this.GetLEDMode(this._currentLEDMode) : LEDMode.Off;
                case RS485.Target.Enums.LEDMode.Flicker:
                    return LEDMode.Off;
                case RS485.Target.Enums.LEDMode.Flash:
                case RS485.Target.Enums.LEDMode.Blink:
                case RS485.Target.Enums.LEDMode.FadeInOut:
                    return LEDMode.Flash;
                case RS485.Target.Enums.LEDMode.Lit:
                    return LEDMode.On;
                default:
                    throw new ArgumentOutOfRangeException("ledMode");
            }
        }

        /// <summary>
        /// Flicker, Flash and FadeInOut pass the byte through. Blink and Lit scale it by 1000, so 5
        /// gives 5000, while 255 becomes uint.MaxValue, the value EnterSyncedMode sends directly.
        /// Off again uses the stored start mode and parameter.
        /// </summary>
        private uint GetLEDModeParameter(RS485.Target.Enums.LEDMode ledMode, byte ledParameter)
        {
            switch (ledMode)
            {
                case RS485.Target.Enums.LEDMode.Off:
                    return this._currentLEDMode == RS485.Target.Enums.LEDMode.Off ? 0 : this.GetLEDModeParameter(this._currentLEDMode, this._currentLEDParameter);
                case RS485.Target.Enums.LEDMode.Flicker:
                case RS485.Target.Enums.LEDMode.Flash:
                case RS485.Target.Enums.LEDMode.FadeInOut:
                    return ledParameter;
                case RS485.Target.Enums.LEDMode.Blink:
                case RS485.Target.Enums.LEDMode.Lit:
                    return ledParameter == byte.MaxValue ? uint.MaxValue : (uint)ledParameter * 1000;
                default:
                    throw new ArgumentOutOfRangeException("ledMode");
            }
        }

        /// <summary>
        /// Off reuses the stored start speaker mode unless that is also Off; On maps to Hail Off,
        /// Beep to Beep and Tone to Repeated. Unlike the LED mode, a start speaker Off is stored as
        /// is, so start and on-hit Off both give Off with parameter 0.
        /// </summary>
        private SpeakerMode GetSpeakerMode(RS485.Target.Enums.SpeakerMode speakerMode)
        {
            switch (speakerMode)
            {
                case RS485.Target.Enums.SpeakerMode.Off:
                    return this._currentSpeakerMode == RS485.Target.Enums.SpeakerMode.Off ? SpeakerMode.Off : this.GetSpeakerMode(this._currentSpeakerMode);
                case RS485.Target.Enums.SpeakerMode.On:
                    return SpeakerMode.Off;
                case RS485.Target.Enums.SpeakerMode.Beep:
                    return SpeakerMode.Beep;
                case RS485.Target.Enums.SpeakerMode.Tone:
                    return SpeakerMode.Repeated;
                default:
                    throw new ArgumentOutOfRangeException("speakerMode");
            }
        }

        /// <summary>
        /// On and Beep pass the byte through; Tone scales it by 1000, so 3 gives 3000, and 255
        /// gives uint.MaxValue.
        /// </summary>
        private uint GetSpeakerModeParameter(RS485.Target.Enums.SpeakerMode speakerMode, byte speakerParameter)
        {
            switch (speakerMode)
            {
                case RS485.Target.Enums.SpeakerMode.Off:
                    return this._currentSpeakerMode == RS485.Target.Enums.SpeakerMode.Off ? 0 : this.GetSpeakerModeParameter(this._currentSpeakerMode, this._currentSpeakerParameter);
                case RS485.Target.Enums.SpeakerMode.On:
                case RS485.Target.Enums.SpeakerMode.Beep:
                    return speakerParameter;
                case RS485.Target.Enums.SpeakerMode.Tone:
                    return speakerParameter == byte.MaxValue ? uint.MaxValue : (uint)speakerParameter * 1000;
                default:
                    throw new ArgumentOutOfRangeException("speakerMode");
            }
        }

        #endregion

        public override void EnterSyncedMode()
        {
            // Lights the LEDs at start and on hit with the maximum parameter and no sound, sent
            // through SendRepeated(10, 3). It bypasses UpdateState, so the stored settings and
            // MonitorHitState are left as they were.
            new ServerTargetConfig(this.Address)
            {
                StartLEDMode = LEDMode.On,
                StartLEDParameter = uint.MaxValue,
                StartSpeakerMode = SpeakerMode.Off,
                OnHitLEDMode = LEDMode.On,
                OnHitLEDParameter = uint.MaxValue,
                OnHitSpeakerMode = SpeakerMode.Off,
            }.SendRepeated(10, 3);
        }

        public override void Ping()
        {
            // The ping result is not read here, so this method does not change ConnectionStatus.
            new ServerPing(this.Address).Send();
        }

        public override void Beep()
        {
            new ServerBeep(this.Address).Send();
        }

        /// <summary>
        /// Only wired targets answer the version request (TargetWiredPinger asks them alone); a
        /// wireless target reports its version in its status response.
        /// </summary>
        public override void RetrieveVersionAndSetConnectionStatus()
        {
            throw new NotSupportedException();
        }

        public override bool IsHit()
        {
            // No device request is made; the result is true only while monitoring and once
            // LastHitGunId has a value.
            return this.MonitorHitState && this.LastHitGunId != null;
        }

        public void SendStatusRequest()
        {
            // Asks for battery level, sensors, signal strength and device version in one request;
            // the reply is not read here.
            new ServerStatusRequest(this.Address, StatusRequestFlags.BatteryLevel |
                                                  StatusRequestFlags.Sensors | StatusRequestFlags.SignalStrength |
                                                  StatusRequestFlags.DeviceVersion).Send();
        }

        public void UpdateVersion(ClientHostSyncedStatusResponse message, List<IArmoryDevice> armoryDevices = null)
        {
            // OfType skips entries of other types. Only entries flagged IsSender update this
            // target, and if several are flagged, the values from the last one remain.
            foreach (ClientHostSyncedStatusResponse.DeviceStatus deviceStatus in
                     message.DeviceStatuses.OfType<ClientHostSyncedStatusResponse.DeviceStatus>())
            {
                if (!deviceStatus.IsSender) continue;
                this.Version = deviceStatus.Version;
                this.HasCommunicationError = deviceStatus.HasCommunicationError;
            }
        }

        public void SetDeviceConnectionStatus(DeviceConnectionStatus status)
        {
            this.DeviceConnectionStatus = status;
        }

        /// <summary>
        /// Kept apart from ConnectionStatus and set through SetDeviceConnectionStatus.
        /// </summary>
        public DeviceConnectionStatus DeviceConnectionStatus
        {
            get => this.GetValue<TargetWirelessViewModel, DeviceConnectionStatus>(c => c.DeviceConnectionStatus);
            set => this.SetValue<TargetWirelessViewModel, DeviceConnectionStatus>(c => c.DeviceConnectionStatus, value);
        }

        public bool WaitingOnStatus
        {
            get => this.GetValue<TargetWirelessViewModel, bool>(c => c.WaitingOnStatus);
            set => this.SetValue<TargetWirelessViewModel, bool>(c => c.WaitingOnStatus, value);
        }
    #region ILoadableDevice members

    /// <summary>
    /// The ILoadableDevice members return fixed values: zero for ammo, health, respawn and timing,
    /// team 1 in Orange, and null ammo settings. SlaveDeviceShooters is never assigned, so it stays
    /// null.
    /// </summary>
    public string HostDeviceName { get { return DeviceName; } }
    public bool Ignore { get { return false; } }
    public IEnumerable<ISlaveDevice> SlaveDeviceShooters { get; }
    public GunOutputMode GunOutputMode { get { return GunOutputMode.None; } }
    public short GetAmmoValue()
    {
        return 0;
    }

    public IHostDeviceAmmo GetHostDeviceAmmoSettings(byte dbMagazineCapacity)
    {
        return null;
    }

    public byte GetMagazineAmmoValue()
    {
        return 0;
    }

    public int GetAutoRespawnDurationMilliseconds()
    {
        return 0;
    }

    public uint GetAutoShootMilliseconds()
    {
        return 0;
    }

    public short GetHealth()
    {
        return 0;
    }

    public short GetRespawnHealth()
    {
        return 0;
    }

    public byte GetMaxRespawnCount()
    {
        return 0;
    }

    public byte GetTeamNumber()
    {
        return 1;
    }

    public TeamColor GetTeamColor()
    {
        return TeamColor.Orange;
    }

    public bool IsMedic { get { return false; } }
    public bool IsRolePlayerModeNotNormal()
    {
        return false;
    }

    public byte SlaveDeviceShooterCount { get { return 0; } }
    public bool IsSmartDevice { get { return false; } }
    public short GunId { get; set; }
    public short Index { get; set; }
    public bool EnableSmgEasyReload => false;

    #endregion
}
}
