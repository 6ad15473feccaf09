/*
 * Drives a wireless IR target over Zigbee while offering the same TargetViewModel operations as
 * the wired target, and also acts as a pingable and loadable device. UpdateState stores the start
 * and on-hit settings in fields and sends one config command carrying both. That command
 * translates RS485 LED and speaker modes and parameters into their Zigbee counterparts, and
 * UpdateStateToHit resends the stored configuration. Connection status arrives through the
 * IPingableDevice members into InternalConnectionStatus, which feeds the displayed
 * ConnectionStatus. Hits and version are not polled: IsHit reads LastHitGunId, and the version is
 * set from status responses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.RS485.Target.Enums;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.IO.Ports.Zigbee.Hail.Commands;
using PelbeNo.IO.Ports.Zigbee.Hail.Messages;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;
using Hail = PelbeNo.IO.Ports.Zigbee.Hail.Enums;
using DeviceConnectionStatus = PelbeNo.Common.Enums.DeviceConnectionStatus;

namespace TalroDor.Windows.ViewModels
{
    public class TargetWirelessViewModel : TargetViewModel, IPingableDevice, ILoadableDevice
    {
        /// <summary>
        /// Start settings from the last UpdateState call. The mode converters fall back to them
        /// when a mode is UpdateIRState, and UpdateStateToHit resends them.
        /// </summary>
        SpeakerMode _currentSpeakerMode;
        byte _currentSpeakerParameter;
        LEDMode _currentLEDMode;
        byte _currentLEDParameter;
        uint _currentHitTimeoutMilliseconds;
        /// <summary>
        /// On-hit settings for UpdateStateToHit; _onHitIRState decides whether that call sends
        /// anything.
        /// </summary>
        IRState _onHitIRState;
        SpeakerMode _onHitSpeakerMode;
        byte _onHitSpeakerParameter;
        LEDMode _onHitLEDMode;
        byte _onHitLEDParameter;

        public TargetWirelessViewModel(IArmoryDevice target, ICommand deleteTargetCommand) : base(target, deleteTargetCommand) { }

        public DeviceConnectionStatus InternalConnectionStatus
        {
            get { return GetValue<TargetWirelessViewModel, DeviceConnectionStatus>(c => c.InternalConnectionStatus); }
            set
            {
                SetValue<TargetWirelessViewModel, DeviceConnectionStatus>(c => c.InternalConnectionStatus, value);
                // Unknown is never forwarded, and a target shown as InQueue keeps that display
                // until ConnectionStatus is set directly. Otherwise the displayed status follows
                // this one.
                if (value != DeviceConnectionStatus.Unknown && ConnectionStatus != DeviceConnectionStatus.InQueue)
                {
                    ConnectionStatus = value;
                }
            }
        }

        public override DeviceType DeviceType
        {
            get { return DeviceType.WirelessIrTarget; }
        }

        public override DeviceConnectionStatus ConnectionStatus
        {
            get { return GetValue<DeviceConnectionStatus>(c => c.ConnectionStatus); }
            set
            {
                // RealConnectionStatus keeps the unmapped value, so SyncedAndInGame stays visible
                // there while the displayed status shows SyncedAndReady.
                RealConnectionStatus = value;
                if (value == DeviceConnectionStatus.SyncedAndInGame)
                {
                    value = DeviceConnectionStatus.SyncedAndReady; // the in game state is hidden in wireless mode
                }
                SetValue(c => c.ConnectionStatus, value);
            }
        }

        public DeviceConnectionStatus RealConnectionStatus { get; set; }

        string IPingableDevice.ZigbeeAddress
        {
            get { return Address; }
        }

        public override bool UpdateState(IRState irState, LEDMode startLEDMode, byte startLEDParameter, SpeakerMode startSpeakerMode, byte startSpeakerParameter, IRState onHitIRState, 
            LEDMode onHitLEDMode, byte onHitLEDParameter, SpeakerMode onHitSpeakerMode, byte onHitSpeakerParameter, uint hitTimeoutMilliseconds = uint.MaxValue)
        {
            // The fields are written before the command is built because the Get* converters read
            // _currentLEDMode and _currentSpeakerMode to resolve UpdateIRState.
            _currentHitTimeoutMilliseconds = hitTimeoutMilliseconds;
            // An UpdateIRState start LED mode is stored as Off, so after this call GetLEDMode's
            // fallback to _currentLEDMode never meets UpdateIRState again.
            _currentLEDMode = startLEDMode == LEDMode.UpdateIRState ? LEDMode.Off : startLEDMode;
            _currentLEDParameter = startLEDParameter;
            _currentSpeakerMode = startSpeakerMode;
            _currentSpeakerParameter = startSpeakerParameter;
            _onHitIRState = onHitIRState;
            _onHitLEDMode = onHitLEDMode;
            _onHitLEDParameter = onHitLEDParameter;
            _onHitSpeakerMode = onHitSpeakerMode;
            _onHitSpeakerParameter = onHitSpeakerParameter;

            // SessionId 0 is used here, while UpdateStateToHit sends the view model's SessionId.
            // IR Enabled becomes acceptance of hits from an unknown source for
            // hitTimeoutMilliseconds.
            var command = new ServerTargetConfig(Address)
            {
                SessionId = 0,
                AcceptHitsFromUnknownSource = irState == IRState.Enabled,
                AcceptHitsTimeoutMs = hitTimeoutMilliseconds,
                StartLEDMode = GetLEDMode(startLEDMode),
                StartLEDParameter = GetLEDModeParameter(startLEDMode, startLEDParameter),
                StartSpeakerMode = GetSpeakerMode(startSpeakerMode),
                StartSpeakerParameter = GetSpeakerModeParameter(startSpeakerMode, startSpeakerParameter),
                OnHitLEDMode = GetLEDMode(onHitLEDMode),
                OnHitLEDParameter = GetLEDModeParameter(onHitLEDMode, onHitLEDParameter),
                OnHitSpeakerMode = GetSpeakerMode(onHitSpeakerMode),
                OnHitSpeakerParameter = GetSpeakerModeParameter(onHitSpeakerMode, onHitSpeakerParameter)
            };
            command.Send();
            MonitorHitState = irState == IRState.Enabled;
            return true;
        }

        public override bool UpdateStateToHit()
        {
            // With on-hit IR enabled, the stored start and on-hit configuration is resent under
            // the current session with unknown-source hits accepted. Otherwise nothing is sent and
            // only monitoring is switched off.
            if (_onHitIRState == IRState.Enabled)
            {
                var command = new ServerTargetConfig(Address)
                {
                    SessionId = SessionId,
                    AcceptHitsFromUnknownSource = true,
                    AcceptHitsTimeoutMs = _currentHitTimeoutMilliseconds,
                    StartLEDMode = GetLEDMode(_currentLEDMode),
                    StartLEDParameter = GetLEDModeParameter(_currentLEDMode, _currentLEDParameter),
                    StartSpeakerMode = GetSpeakerMode(_currentSpeakerMode),
                    StartSpeakerParameter = GetSpeakerModeParameter(_currentSpeakerMode, _currentSpeakerParameter),
                    OnHitLEDMode = GetLEDMode(_onHitLEDMode),
                    OnHitLEDParameter = GetLEDModeParameter(_onHitLEDMode, _onHitLEDParameter),
                    OnHitSpeakerMode = GetSpeakerMode(_onHitSpeakerMode),
                    OnHitSpeakerParameter = GetSpeakerModeParameter(_onHitSpeakerMode, _onHitSpeakerParameter)
                };
                command.Send();
                MonitorHitState = true;
            }
            else
            {
                MonitorHitState = false;
            }
            return true;
        }

        /// <summary>
        /// Maps an RS485 LED mode to a Zigbee one: the two flash modes and PulseRamp become Solid,
        /// and Solid becomes Group. UpdateIRState resolves to the stored start mode, or to Off if
        /// that too is UpdateIRState, which stops the recursion.
        /// </summary>
        private Hail.LEDMode GetLEDMode(PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode ledMode)
        {
            switch (ledMode)
            {
                case PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.UpdateIRState:
                    return _currentLEDMode == PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.UpdateIRState ? Hail.LEDMode.Off : GetLEDMode(_currentLEDMode);
                case PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Off:
                    return Hail.LEDMode.Off;
                case PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.StaticFlash:
                case PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.DynamicFlash:
                case PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.PulseRamp:
                    return Hail.LEDMode.Solid;
                case PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Solid:
                    return Hail.LEDMode.Group;
                default:
                    throw new ArgumentOutOfRangeException("ledMode");
            }
        }

        /// <summary>
        /// Converts the LED parameter: Off, StaticFlash and PulseRamp pass the byte through, while
        /// DynamicFlash and Solid multiply it by 1000, so 5 becomes 5000 and 255 becomes
        /// uint.MaxValue.
        /// </summary>
        private uint GetLEDModeParameter(PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode ledMode, byte ledParameter)
        {
            switch (ledMode)
            {
                case PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.UpdateIRState:
                    return _currentLEDMode == PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.UpdateIRState ? 0 : GetLEDModeParameter(_currentLEDMode, _currentLEDParameter);
                case PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Off:
                case PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.StaticFlash:
                case PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.PulseRamp:
                    return ledParameter;
                case PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.DynamicFlash:
                case PelbeNo.IO.Ports.RS485.Target.Enums.LEDMode.Solid:
                    // 255 is kept apart from the multiply, so it maps to uint.MaxValue instead of
                    // 255000.
                    return ledParameter == byte.MaxValue ? uint.MaxValue : (uint)(ledParameter * 1000);
                default:
                    throw new ArgumentOutOfRangeException("ledMode");
            }
        }

        /// <summary>
        /// Maps speaker modes one to one, except UpdateIRState, which resolves through
        /// _currentSpeakerMode. Unlike the LED mode, that field is stored unmapped, so the
        /// UpdateIRState check here is what ends the recursion, yielding None.
        /// </summary>
        private Hail.SpeakerMode GetSpeakerMode(PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode speakerMode)
        {
            switch (speakerMode)
            {
                case PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.UpdateIRState:
                    return _currentSpeakerMode == PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.UpdateIRState ? Hail.SpeakerMode.None : GetSpeakerMode(_currentSpeakerMode);
                case PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.None:
                    return Hail.SpeakerMode.None;
                case PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Set:
                    return Hail.SpeakerMode.Set;
                case PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.DynamicLock:
                    return Hail.SpeakerMode.DynamicLock;
                default:
                    throw new ArgumentOutOfRangeException("speakerMode");
            }
        }

        /// <summary>
        /// Same scheme as GetLEDModeParameter: None and Set pass the byte through, and DynamicLock
        /// scales it by 1000, with 255 mapped to uint.MaxValue. UpdateIRState uses the stored start
        /// speaker values, or 0.
        /// </summary>
        private uint GetSpeakerModeParameter(PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode speakerMode, byte speakerParameter)
        {
            switch (speakerMode)
            {
                case PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.UpdateIRState:
                    return _currentSpeakerMode == PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.UpdateIRState ? 0 : GetSpeakerModeParameter(_currentSpeakerMode, _currentSpeakerParameter);
                case PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.None:
                case PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.Set:
                    return speakerParameter;
                case PelbeNo.IO.Ports.RS485.Target.Enums.SpeakerMode.DynamicLock:
                    return speakerParameter == byte.MaxValue ? uint.MaxValue : (uint)(speakerParameter * 1000);
                default:
                    throw new ArgumentOutOfRangeException("speakerMode");
            }
        }

        public override void EnterSyncedMode()
        {
            // Sends Group with uint.MaxValue for both start and on hit. This matches what the
            // converters produce for Solid with parameter 255, the start LED state the wired
            // target uses when synced.
            new ServerTargetConfig(Address)
            {
                StartLEDMode = Hail.LEDMode.Group, // LED Solid on all the time
                StartLEDParameter = uint.MaxValue,
                StartSpeakerMode = Hail.SpeakerMode.None,
                OnHitLEDMode = Hail.LEDMode.Group,
                OnHitLEDParameter = uint.MaxValue,
                OnHitSpeakerMode = Hail.SpeakerMode.None
            }.SendRepeated(10, 3);
        }

        public override void Ping()
        {
            // Connection status is not set here; it changes through the
            // IPingableDevice.DeviceConnectionStatus setter and SetDeviceConnectionStatus.
            var response = new ServerPing(Address).Send();
        }

        public override void Beep()
        {
            // A dedicated beep command is used, so unlike the wired target, the stored settings
            // and MonitorHitState are left as they are.
            var response = new ServerBeep(Address).Send();
        }

        public override void RetrieveVersionAndSetConnectionStatus()
        {
            // Version is not requested this way; it arrives through UpdateVersion from status
            // responses, which SendStatusRequest asks for among other flags.
            throw new NotSupportedException();
        }

        public override bool IsHit()
        {
            // No request goes to the device; the hit is taken from LastHitGunId being set.
            return LastHitGunId != null;
        }

        public void SendStatusRequest()
        {
            new ServerStatusRequest(Address, Hail.StatusRequestFlags.AppVersion | Hail.StatusRequestFlags.GroupMode | Hail.StatusRequestFlags.SessionId | Hail.StatusRequestFlags.StartLED).Send();
        }

        public void UpdateVersion(ClientStatusResponse message)
        {
            Version = message.Version;
        }

        /// <summary>
        /// The interface reads and writes InternalConnectionStatus, so its forwarding rules apply
        /// to updates made through IPingableDevice.
        /// </summary>
        DeviceConnectionStatus IPingableDevice.DeviceConnectionStatus
        {
            get { return InternalConnectionStatus; }
            set { InternalConnectionStatus = value; }
        }

        public bool WaitingOnStatus { get; set; }

        string IPingableDevice.CurrentZigbeeAddress
        {
            get { return Address; }
        }

        public void SetDeviceConnectionStatus(DeviceConnectionStatus status)
        {
            InternalConnectionStatus = status;
        }

        /// <summary>
        /// The host synced status: the version comes from the entry the target sent about itself.
        /// </summary>
        void IPingableDevice.UpdateVersion(ClientHostSyncedStatusResponse message, List<IArmoryDevice> armoryDevices)
        {
            // OfType skips null entries. Only the entry the target sent about itself supplies the
            // version, and with no such entry Version is left unchanged.
            var sender = message.DeviceStatuses.OfType<ClientHostSyncedStatusResponse.DeviceStatus>().FirstOrDefault(x => x.IsSender);
            if (sender != null)
            {
                Version = sender.Version;
            }
        }

        /// <summary>
        /// The members down to IsRolePlayerModeNotNormal give fixed values: no 10-bit id, never
        /// ignored, unknown gun output, and zero or false game settings apart from team number 1.
        /// </summary>
        public short Assigned10BitId
        {
            get { return 0; }
        }

        public string HostDeviceName
        {
            get
            {
                return DeviceName;
            }
        }

        public bool Ignore
        {
            get { return false; }
        }

        public GunOutputMode GunOutputMode
        {
            get { return GunOutputMode.Unknown; }
        }

        public short GetAmmoValue()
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

        public uint GetMaxRespawnCount()
        {
            return 0;
        }

        public byte GetTeamNumber()
        {
            return 1;
        }

        public bool IsMedic()
        {
            return false;
        }

        public bool IsRolePlayerModeNotNormal()
        {
            return false;
        }

        public short GunId { get; set; }

        public short Index { get; set; }

        public bool IsReloadingMission { get; set; }

        public int DeviceRequestAttempts { get; set; }

        /// <summary>
        /// The explicit ILoadableDevice members likewise return fixed values: no team color, no
        /// ammo settings, no slave shooters, zero counts, and every flag false.
        /// </summary>
        bool ILoadableDevice.IsMedic => false;
        byte ILoadableDevice.GetMaxRespawnCount() => 0;
        short ILoadableDevice.GetRespawnHealth() => 0;
        TeamColor ILoadableDevice.GetTeamColor() => TeamColor.NoTeam;
        byte ILoadableDevice.GetMagazineAmmoValue() => 0;
        IHostDeviceAmmo ILoadableDevice.GetHostDeviceAmmoSettings(byte dbMagazineCapacity) => null;
        bool ILoadableDevice.EnableSmgEasyReload => false;
        IEnumerable<ISlaveDevice> ILoadableDevice.SlaveDeviceShooters => Enumerable.Empty<ISlaveDevice>();
        bool ILoadableDevice.IsSmartDevice => false;
        bool ILoadableDevice.CanStartDead => false;
    }
}
