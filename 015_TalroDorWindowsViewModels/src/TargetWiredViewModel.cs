/*
 * Drives a wired IR target over RS485. Each operation builds a command addressed to Rs485Address,
 * sends it, and turns the response into a bool, a connection status, a version or a hit.
 * UpdateState sends the start settings at once and keeps the on-hit settings in fields.
 * UpdateStateToHit later sends those stored settings, so UpdateState must run first for the hit
 * state to mean anything. MonitorHitState follows whichever IR state was last applied.
 */
using System;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.RS485.Target.Commands;
using PelbeNo.IO.Ports.RS485.Target.Enums;
using PelbeNo.IO.Ports.RS485.Target.Messages;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels
{
    public class TargetWiredViewModel : TargetViewModel
    {
        /// <summary>
        /// On-hit settings captured by the last UpdateState call and replayed by UpdateStateToHit;
        /// they hold default enum and zero values until UpdateState runs.
        /// </summary>
        IRState _onHitIRState;
        SpeakerMode _onHitSpeakerMode;
        byte _onHitSpeakerParameter;
        LEDMode _onHitLEDMode;
        byte _onHitLEDParameter;

        public TargetWiredViewModel(IArmoryDevice target, ICommand deleteTargetCommand) : base(target, deleteTargetCommand)
        {
            // Address mirrors the RS485 address, so a wired target uses one address for both.
            Rs485Address = target.Rs485Address;
            Address = target.Rs485Address;
        }

        public TargetWiredViewModel(int assignedOrder, string name, string address, ICommand deleteTargetCommand, Guid facilityId, Guid groupId)
            : base(Guid.NewGuid(), assignedOrder, name, address, deleteTargetCommand, barracksId: null, facilityId: facilityId, groupId: groupId)
        {
            Rs485Address = address;
            Address = address;
        }

        public override DeviceType DeviceType
        {
            get { return DeviceType.IrTarget; }
        }

        public override bool UpdateState(IRState irState, LEDMode startLEDMode, byte startLEDParameter, SpeakerMode startSpeakerMode, byte startSpeakerParameter, IRState onHitIRState,
            LEDMode onHitLEDMode, byte onHitLEDParameter, SpeakerMode onHitSpeakerMode, byte onHitSpeakerParameter, uint hitTimeoutMilliseconds = uint.MaxValue)
        {
            // Only the start settings go out now; hitTimeoutMilliseconds is not part of the wired
            // command.
            var command = new ServerTargetAdjust(Rs485Address)
            {
                IRState = irState,
                LEDMode = startLEDMode,
                LEDParameter = startLEDParameter,
                SpeakerMode = startSpeakerMode,
                SpeakerParamater = startSpeakerParameter
            };
            _onHitIRState = onHitIRState;
            _onHitLEDMode = onHitLEDMode;
            _onHitLEDParameter = onHitLEDParameter;
            _onHitSpeakerMode = onHitSpeakerMode;
            _onHitSpeakerParameter = onHitSpeakerParameter;
            var response = command.Send();
            // Hit monitoring is set from the requested IR state even when the send did not
            // succeed.
            MonitorHitState = irState == IRState.Enabled;
            return response.Success;
        }

        public override bool UpdateStateToHit()
        {
            // Monitoring is updated before sending, from the stored on-hit IR state.
            MonitorHitState = _onHitIRState == IRState.Enabled;
            var command = new ServerTargetAdjust(Rs485Address)
            {
                IRState = _onHitIRState,
                LEDMode = _onHitLEDMode,
                LEDParameter = _onHitLEDParameter,
                SpeakerMode = _onHitSpeakerMode,
                SpeakerParamater = _onHitSpeakerParameter
            };
            var response = command.Send();
            return response.Success;
        }

        public override void EnterSyncedMode()
        {
            // Switch to Ready first. Then set a solid LED with parameter 255 at start, and disable
            // IR both at start and on hit.
            ChangeMode(TargetMode.Ready);
            UpdateState(IRState.Disabled, LEDMode.Solid, 255, SpeakerMode.UpdateIRState, 0, IRState.Disabled, LEDMode.UpdateIRState, 0, SpeakerMode.UpdateIRState, 0);
        }

        private bool ChangeMode(TargetMode mode)
        {
            var cmd = new ServerChangeMode(Rs485Address, mode);
            var result = cmd.Send();
            return result.Success;
        }

        public override void Ping()
        {
            var response = new ServerPing(Rs485Address, 1).Send();
            // A successful ping marks the target Synced, not SyncedAndReady; only the version
            // request sets the latter.
            ConnectionStatus = response.Success ? DeviceConnectionStatus.Synced : DeviceConnectionStatus.Offline;
        }

        public override void Beep()
        {
            // Beep goes through UpdateState, so it also overwrites the stored on-hit settings.
            // With IR NoChange, it also sets MonitorHitState to false.
            UpdateState(IRState.NoChange, LEDMode.StaticFlash, 1, SpeakerMode.Set, 1, IRState.NoChange, LEDMode.UpdateIRState, 0, SpeakerMode.UpdateIRState, 0);
        }

        /// <summary>
        /// Retrieves the client application version and sets the connection status.
        /// </summary>
        public override void RetrieveVersionAndSetConnectionStatus()
        {
            var response =
                new ServerRequestInformation(Rs485Address, InformationType.AppVersion).Send();
            if (response.Success)
            {
                // The response message is cast to the version response only when the request
                // succeeded.
                Version = ((ClientApplicationVersionResponse)response.ResponseMessage).Version;
                ConnectionStatus = DeviceConnectionStatus.SyncedAndReady;
            }
            else
            {
                Version = null;
                ConnectionStatus = DeviceConnectionStatus.Offline;
            }
        }

        public override bool IsHit()
        {
            var response = new ServerHitInformationRequest(Rs485Address).Send();
            var message = (ClientHitRequestResponse)response.ResponseMessage;
            // Success is tested first in the &&, so message.IsHit is read only for a successful
            // request.
            var isHit = response.Success && message.IsHit;
            if (isHit)
            {
                MarkHit(message.GunId);
            }
            return isHit;
        }
    }
}
