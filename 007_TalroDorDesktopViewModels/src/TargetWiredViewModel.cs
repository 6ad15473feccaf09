/*
 * Drives a single wired target over RS485 by building command objects addressed to Rs485Address,
 * sending each one synchronously, and reading success or a typed response from the result.
 * UpdateState sends the start configuration and saves the on-hit configuration in fields.
 * UpdateStateToHit later replays those fields, so UpdateState must run first or the fields'
 * default values are sent. IsHit polls the device only while MonitorHitState is set, and both
 * update methods derive that flag from an IR state. Version and connection status come from an
 * information request, and IsOldVersion compares that version with the latest one the update file
 * service reports.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Web.Data;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.RS485;
using PelbeNo.IO.Ports.RS485.Target.Commands;
using PelbeNo.IO.Ports.RS485.Target.Enums;
using PelbeNo.IO.Ports.RS485.Target.Messages;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
    public class TargetWiredViewModel : TargetViewModel
    {
        private readonly IRetrieveUpdateFileService _retrieveUpdateFileService =
            Container.GetObject<IRetrieveUpdateFileService>();

        /// <summary>
        /// Built once with TargetWired and 0, and reused by every IsOldVersion read to ask the
        /// update service for the latest version.
        /// </summary>
        private readonly VersionRequest _versionRequest = new VersionRequest(DeviceType.TargetWired, 0);

        /// <summary>
        /// On-hit settings saved by UpdateState and sent unchanged by UpdateStateToHit; until
        /// UpdateState runs they hold their type defaults.
        /// </summary>
        private IRState _onHitIRState;
        private LEDMode _onHitLEDMode;
        private byte _onHitLEDParameter;
        private SpeakerMode _onHitSpeakerMode;
        private byte _onHitSpeakerParameter;


        public TargetWiredViewModel(ArmoryDevice target, ICommand deleteTargetCommand) : base(target,
            deleteTargetCommand)
        {
            // The RS485 address used by every command and the general Address both come from the
            // same stored value.
            this.Rs485Address = target.Rs485Address;
            this.Address = target.Rs485Address;
        }

        public TargetWiredViewModel(ArmoryDevice target, ICommand deleteTargetCommand, ICommand pingCommand) : this(
            target, deleteTargetCommand)
        {
            this.PingCommand = pingCommand;
        }

        public TargetWiredViewModel(int assignedOrder, string name, string address, ICommand deleteTargetCommand,
            Guid facilityId, Guid groupId, TargetType? targetType)
            : base(Guid.NewGuid(), assignedOrder, name, address, deleteTargetCommand, null, facilityId, groupId,
                targetType)
        {
            this.Rs485Address = address;
            this.Address = address;
        }

        public override Version Version
        {
            get => this.GetValue(c => c.Version);
            // The third argument names IsOldVersion, whose value is computed from Version.
            set => this.SetValue<TargetWiredViewModel, Version>(c => c.Version, value, x => x.IsOldVersion);
        }

        public override DeviceType DeviceType => DeviceType.TargetWired;

        public override void Beep()
        {
            // Flashes the LEDs and beeps, with parameter 1 for each; IR is Lit both now and on
            // hit, so MonitorHitState ends false and IsHit stops polling.
            this.UpdateState(IRState.Lit, LEDMode.Flash, 1, SpeakerMode.Beep, 1, IRState.Lit, LEDMode.Off, 0,
                SpeakerMode.Off, 0);
        }

        public override void EnterSyncedMode()
        {
            // The mode change result is ignored, and the state update runs even if the change
            // fails, lighting the LEDs steadily with parameter 255.
            this.ChangeMode(TargetMode.Synced);
            this.UpdateState(IRState.Unlit, LEDMode.Lit, byte.MaxValue, SpeakerMode.Off, 0, IRState.Unlit,
                LEDMode.Off, 0, SpeakerMode.Off, 0);
        }

        public override bool IsHit()
        {
            if (!this.MonitorHitState) return false;
            // A hit that is already recorded answers true without another bus request.
            if (this.LastHitGunId != null) return true;

            SendCommandCompletedArgs result =
                new ServerHitInformationRequest(this.Rs485Address).Send();
            ClientHitRequestResponse message = (ClientHitRequestResponse)result.ResponseMessage;

            // Success is checked together with IsHit, and MarkHit runs only on a reported hit;
            // after that the early check above returns true.
            bool isHit = result.Success && message.IsHit;
            if (isHit)
            {
                this.MarkHit(message.GunId);
            }

            return isHit;
        }

        public override void Ping()
        {
            SendCommandCompletedArgs result = new ServerPing(this.Rs485Address, 1).Send();

            // A failed ping marks the connection lost, whatever the cause of the failure.
            this.ConnectionStatus = result.Success
                ? DeviceConnectionStatus.Good
                : DeviceConnectionStatus.LostConnection;
        }

        public override void RetrieveVersionAndSetConnectionStatus()
        {
            SendCommandCompletedArgs result = new ServerRequestInformation(this.Rs485Address,
                InformationType.ClientApplicationVersion).Send();
            if (result.Success)
            {
                this.Version = ((ClientApplicationVersionResponse)result.ResponseMessage).Version;
                this.ConnectionStatus = DeviceConnectionStatus.Good;
            }
            else
            {
                // Clearing Version on failure also makes IsOldVersion report false.
                this.Version = null;
                this.ConnectionStatus = DeviceConnectionStatus.LostConnection;
            }
        }

        public bool IsOldVersion
        {
            get
            {
                if (this.Version == null) return false;

                // The service is queried on every read. With 1.2 installed and 1.3 available this
                // returns true; with equal versions it returns false.
                Version versionToCheck = this._retrieveUpdateFileService.GetLatestAvailableApplicationVersion(this._versionRequest);
                return versionToCheck > this.Version;
            }
        }

        public override bool UpdateState(IRState irState, LEDMode startLEDMode, byte startLEDParameter,
            SpeakerMode startSpeakerMode, byte startSpeakerParameter,
            IRState onHitIRState, LEDMode onHitLEDMode, byte onHitLEDParameter,
            SpeakerMode onHitSpeakerMode, byte onHitSpeakerParameter,
            uint hitTimeoutMilliseconds = uint.MaxValue)
        {
            ServerTargetAdjust request = new ServerTargetAdjust(this.Rs485Address)
            {
                IRState = irState,
                LEDMode = startLEDMode,
                LEDParameter = startLEDParameter,
                SpeakerMode = startSpeakerMode,
                SpeakerParamater = startSpeakerParameter
            };

            // Saved before the send, so a failed send still leaves the new on-hit settings for
            // UpdateStateToHit.
            this._onHitIRState = onHitIRState;
            this._onHitLEDMode = onHitLEDMode;
            this._onHitLEDParameter = onHitLEDParameter;
            this._onHitSpeakerMode = onHitSpeakerMode;
            this._onHitSpeakerParameter = onHitSpeakerParameter;

            SendCommandCompletedArgs result = request.Send();
            // Only AcceptOnce turns on hit monitoring, and the flag is set whether or not the send
            // succeeded.
            this.MonitorHitState = irState == IRState.AcceptOnce;

            return result.Success;
        }

        public override bool UpdateStateToHit()
        {
            // Monitoring follows the saved on-hit IR state and is set before the send, so it
            // changes even if the send fails.
            this.MonitorHitState = this._onHitIRState == IRState.AcceptOnce;
            ServerTargetAdjust request = new ServerTargetAdjust(this.Rs485Address)
            {
                IRState = this._onHitIRState,
                LEDMode = this._onHitLEDMode,
                LEDParameter = this._onHitLEDParameter,
                SpeakerMode = this._onHitSpeakerMode,
                SpeakerParamater = this._onHitSpeakerParameter
            };

            SendCommandCompletedArgs result = request.Send();
            return result.Success;
        }

        private bool ChangeMode(TargetMode mode)
        {
            ServerChangeMode request = new ServerChangeMode(this.Rs485Address, mode);
            SendCommandCompletedArgs result = request.Send();
            return result.Success;
        }

        public void AdjustLights(bool isLit)
        {
            // false gives Flicker rather than Off; IR stays Unlit both now and on hit, so hit
            // monitoring ends.
            var startLEDMode = isLit ? LEDMode.Lit : LEDMode.Flicker;
            this.UpdateState(IRState.Unlit, startLEDMode, byte.MaxValue, SpeakerMode.Off, 0, IRState.Unlit,
                LEDMode.Off, 0, SpeakerMode.Off, 0);
        }

        public bool UpdateAddress()
        {
            // The new address is stored before the send, so it stays changed locally even when the
            // device does not acknowledge.
            this.Rs485Address = UniqueCodeHelper.Generate(7);
            SendCommandCompletedArgs result = new ServerChangeSerialNumber("TARGET1", this.Rs485Address).Send();
            return result.Success;
        }
    }
}
