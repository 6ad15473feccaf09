/*
 * Turns text that a connected device prints on its console into typed messages. The constructor
 * loads every known response phrase into an Aho-Corasick matcher. The base factory asks
 * BufferContainsValidMessage whether the buffer holds a complete response, then calls
 * CreateMessage to build one. Both feed the buffer through the matcher, stop at the first matched
 * phrase and require MessageContainsCarriageReturn to pass for it. GetSerialMessage maps the
 * phrase to a message type, publishes it and returns it; for the shared Currently: phrase it uses
 * the communicator's last sent command to pick the type.
 */
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Helpers;
using PelbeNo.Common.Interfaces;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace PelbeNo.IO.Ports.UsbDevice
{
    public class HostDeviceSettingsMessageFactory : DeviceMessageFactory
    {

        #region Constants

        /// <summary>
        /// Each constant is matched as literal text, including case, spacing and any trailing
        /// space, and is also a case label in GetSerialMessage, so editing one changes both
        /// detection and dispatch.
        /// </summary>
        public const string AcknowledgeCO2Capacity = "Write Capacity:";

        public const string AmmoAlarmResponse = "Ammo Alarm set to:";

        public const string CO2CapacityResponse = "Capacity:";

        /// <summary>
        /// Currently: also ends other phrases such as RequestPulseLengthResponse, so on that text
        /// two terms finish at the same character; which one is reported is decided inside
        /// AhoCorasickStringMatcher.
        /// </summary>
        public const string Currently = "Currently:";

        /// <summary>
        /// GetSettings is loaded into the matcher but has no case in GetSerialMessage, so a buffer
        /// matched on it falls to the default branch and CreateMessage returns null.
        /// </summary>
        public const string GetSettings = "Usage:Enter the number of the item to switch";

        public const string GetStatus = "STATUS COMPLETE";

        public const string HeadbandInfo = "IR Timer expired count:";

        public const string MagazineDebuggingResponse = "Magazine debugging:";

        public const string MagazineInserted = "Magazine Inserted:";

        public const string MagazineRemoved = "Magazine Removed";

        /// <summary>
        /// The whole prompt, range numbers included, must appear in the text for this term to
        /// match.
        /// </summary>
        public const string RequestPulseLengthResponse = "Max:116 - Min:1 - Currently:";

        public const string ResetBellVersionMessage = "Bell Version";

        public const string ResetDominationVersionMessage = "Domination Version";

        public const string ResetHeadbandVersionMessage = "irHeadband Version";

        /// <summary>
        /// The trailing space is part of the term, so the banner must be followed by a space before
        /// it matches.
        /// </summary>
        public const string ResetHeroBlastVersionMessage = "Hero Blast Version ";

        public const string ResetIrPistol785nm = "irPistol_785nm Version";

        /// <summary>
        /// Has the same text as ResetIrPistol785nm; C# rejects two equal case labels, so only
        /// ResetIrPistol785nm appears in the switch and it covers both.
        /// </summary>
        public const string ResetIrPistol785nmLegacyVersion = "irPistol_785nm Version";

        public const string ResetIrPistolGaming = "irGamingPistol Version";

        public const string ResetIrPistolGaming785nm = "irGamingPistol_785nm Version";

        public const string ResetIrPistolGaming785nmLegacyVersion = "irPistolGaming_785nm Version";

        /// <summary>
        /// Handled with the version banners: it produces a restart-complete acknowledgement.
        /// </summary>
        public const string ResetIrPistolResponse = "Local SRRF address invalid until reset";

        public const string ResetIrTwargetWirlessVersion = "irTargetWireless Version";

        public const string ResetIrWirelessTargetMessage = "irTarget Version";

        public const string ResetM4R1VersionMessage = "irm4 Version";

        public const string ResetM4R2785nmVersionMessage = "irm4r2_785nm Version";

        public const string ResetM4R2VersionMessage = "irm4r2 Version";

        public const string ResetPGMessage = "PGGun Version";

        public const string ResetSmg = "PDW_980 Version";

        public const string ResetPistolVersionMessage = "irPistol Version";

        public const string ResetRespawnPodVersion = "RespawnPod Version";

        public const string ResetVestVersionMessage = "irVest Version";

        public const string ResetGrenadeVersionMessage = "Flashbang Version";

        public const string ResetInvictusVersionMessage = "Invictus Version";

        /// <summary>
        /// The bootloader notice is also treated as a completed restart.
        /// </summary>
        public const string ResetBoot = "Remaining in bootloader, reason";

        /// <summary>
        /// This Zigbee write confirmation maps to a restart request, not to an acknowledgement.
        /// </summary>
        public const string StandardZigbeeChannelWriteResponseHeadbandAndHeroBlast = "MUST RESET FOR CHANGES TO TAKE EFFECT";

        public const string StandardZigbeeChannelWriteResponseVest = "Zigbee_Channel";

        public const string SubTypeWriteResponse = "Device Sub type set to:";

        public const string UsbOperation = "USB operation:";

        public const string UsbOperationLegacy = "USB Function Allowed:";

        /// <summary>
        /// Differs from GetSettings only by the "(s)", and only this one has a case in the switch.
        /// </summary>
        public const string Usaage = "Usage:Enter the number(s) of the item to switch";

        public const string WriteHeroBlastIrModeResponse = "IR Output mode set to:";

        public const string WritePulseLengthResponse = "Pulse length set to (ms):";

        public const string ResetBandolierMessage = "Bandolier Version";

        public const string CO2RefilInfoMessage = "Magazine Capacity";

        public const string UnlimitedAmmo = "Unlimited Ammo:";

        #endregion

        #region Fields

        /// <summary>
        /// Its LastSerialCommand is read in GetSerialMessage to tell apart replies that share the
        /// Currently: phrase.
        /// </summary>
        private readonly IFentetroCommunicator _fentetroCommunicator;

        /// <summary>
        /// Built once per factory from the fixed term list; every search goes through this one
        /// instance.
        /// </summary>
        private readonly AhoCorasickStringMatcher _ahoCorasickStringMatcher;

        #endregion Fields

        #region Construction

        /// <summary>
        /// Phrases written here as literals, not constants, are matched by the same literal in
        /// GetSerialMessage, so the two copies must stay identical.
        /// </summary>
        public HostDeviceSettingsMessageFactory(string comPort, IEventHub eventHub, IFentetroCommunicator fentetroCommunicator) : base(comPort, eventHub)
		{
		    _fentetroCommunicator = fentetroCommunicator;
            _ahoCorasickStringMatcher = new AhoCorasickStringMatcher(new[] {
                 "Usage:Set to a number [12 - 23], 12 is default",
                 "Sets the Zigbee channel between [12-23], default 12, currently ",
                 "Sets the Zigbee channel between[12 - 23], default 12, currently",
                 StandardZigbeeChannelWriteResponseHeadbandAndHeroBlast,
                 StandardZigbeeChannelWriteResponseVest,
                 ResetVestVersionMessage,
                 ResetHeadbandVersionMessage,
                 ResetDominationVersionMessage,
                 ResetBellVersionMessage,
                 Currently,
                 SubTypeWriteResponse,
                 AcknowledgeCO2Capacity,
                 CO2CapacityResponse,
                 MagazineInserted,
                 MagazineRemoved,
                 ResetM4R2VersionMessage,
                 ResetPistolVersionMessage,
                 ResetPGMessage,
                 ResetIrWirelessTargetMessage,
                 ResetM4R1VersionMessage,
                 ResetInvictusVersionMessage,
                 ResetBoot,
                 HeadbandInfo,
                 UsbOperation,
                 UsbOperationLegacy,
                 Usaage,
                 UnlimitedAmmo,
                 GetSettings,
                 GetStatus,
                 ResetHeroBlastVersionMessage,
                 MagazineDebuggingResponse,
                 ResetIrPistolResponse,
                 ResetRespawnPodVersion,
                 ResetIrTwargetWirlessVersion,
                 WriteHeroBlastIrModeResponse,
                 ResetIrPistol785nm,
                 ResetIrPistolGaming785nm,
                 ResetIrPistol785nmLegacyVersion,
                 ResetIrPistolGaming785nmLegacyVersion,
                 ResetIrPistolGaming,
                 WritePulseLengthResponse,
                 RequestPulseLengthResponse,
                 ResetM4R2785nmVersionMessage,
                 "Local id set to:",
                 "Sets the local IR id [1 - 2047], currently:",
                 AmmoAlarmResponse,
                 "Arming time set to(ms):",
                 "Detonation frequency set to(ms):",
                 "Detonation time set to(ms):",
                 "ir led level set to:",
                 "Recovery time set to(ms):",
                 "RGB values are set to:",
                 ResetGrenadeVersionMessage,
                 ResetBandolierMessage,
                 "Sets the Magazine size, currently",
                 "Magazine size set to ",
                 "Sets the 785nm lane, currently ",
                 "785nm Lane set to ",
                 "(116)",
                 "IR Laser module to:",
                 Currently,
                 "[Data Complete]",
                 MagazineDebuggingResponse,
                 "Sets the local Name, currently:",
                 "Name set to:",
                 ResetSmg,
                 CO2RefilInfoMessage,
                 "Sets Display Flashlight (on/off), currently:",
                 "Sets Display Shield (on/off), currently:",
                 "Setting Display Flashlight to:",
                 "Setting Display Shield to:",
                 "Sets Half Grip Button, currently:",
                 "Sets Half Trigger Effect, currently:",
                 "Setting Grip Button Effect to: ",
                 "Setting Half Trigger Effect to: ",
                 "Sets Slamfire enabled on or off. Current:",
                 "Slamfire enabled set to:",
                 "Custom magazine capacity to:",
                 "FIXED ASSET timeout:" });
		}

        /// <summary>
        /// Takes the event hub from the Container service locator and delegates to the main
        /// constructor.
        /// </summary>
        public HostDeviceSettingsMessageFactory(string comPort, IFentetroCommunicator fentetroCommunicator) : this(comPort, Container.GetObject<IEventHub>(), fentetroCommunicator)
        {
        }

        #endregion Construction

        #region Methods

        /// <summary>
        /// Lets code outside the factory hierarchy run the same completeness check on any string
        /// without building a message.
        /// </summary>
        public bool DoesBufferContainValidMessage(string messageBuffer)
        {
            return BufferContainsValidMessage(messageBuffer);
        }
        
        /// <summary>
        /// A buffer counts as complete only when some term matches and
        /// MessageContainsCarriageReturn passes for that term. A partial line that has the phrase
        /// but fails that check returns false.
        /// </summary>
        protected override bool BufferContainsValidMessage(string messageBuffer)
        {
            var result = SearchMessageBufferForMatch(messageBuffer);
            return result.IsMatch && MessageContainsCarriageReturn(messageBuffer, result.Term);
        }

        /// <summary>
        /// Repeats the search on the base Message rather than reusing an earlier result. When the
        /// check fails it returns null and publishes nothing.
        /// </summary>
        protected override ISerialMessage CreateMessage()
        {
            var result = SearchMessageBufferForMatch(Message);

            if (!result.IsMatch || !MessageContainsCarriageReturn(Message, result.Term)) { return null; }

            return GetSerialMessage(result.Term);
        }

        private ISerialMessage GetSerialMessage(string term)
        {
            // The payload is the first MessageIndex items of DataToProcess, whatever the term; for
            // example, MessageIndex 12 gives the first 12 items.
            var data = DataToProcess.Take(MessageIndex).ToArray();
            // Labels are compared with the exact matched term string, so every term added to the
            // matcher needs a matching label here or it falls to default.
            switch (term)
            {
                case "Usage:Set to a number [12 - 23], 12 is default":
                case "Sets the Zigbee channel between [12-23], default 12, currently ":
                case "Sets the Zigbee channel between[12 - 23], default 12, currently":
                    // The three Zigbee prompts differ only in wording and spacing and share one
                    // handler.
                    return Send(new ClientAcknowledgeConsoleDeviceZigbeeChannel(ComPort, data));
                case StandardZigbeeChannelWriteResponseVest:
                case StandardZigbeeChannelWriteResponseHeadbandAndHeroBlast:
                    return Send(new ClientRequestConsoleDeviceApplicationRestart(ComPort, data));
                case ResetM4R2VersionMessage:
                case ResetVestVersionMessage:
                case ResetPGMessage:
                case ResetIrWirelessTargetMessage:
                case ResetPistolVersionMessage:
                case ResetInvictusVersionMessage:
                case ResetBellVersionMessage:
                case ResetM4R1VersionMessage:
                case ResetDominationVersionMessage:
                case ResetHeadbandVersionMessage:
                case ResetRespawnPodVersion:
                case ResetHeroBlastVersionMessage:
                case ResetIrPistolResponse:
                case ResetIrTwargetWirlessVersion:
                case ResetIrPistol785nm:
                case ResetIrPistolGaming:
                case ResetIrPistolGaming785nm:
                case ResetM4R2785nmVersionMessage:
                case ResetGrenadeVersionMessage:
                case ResetBandolierMessage:
                case ResetSmg:
                case ResetBoot:
                    // Every device version banner, the SRRF reset notice and the bootloader notice
                    // mean the device has come back up.
                    return Send(new ClientAcknowledgeConsoleDeviceRestartComplete(ComPort, data));
                case Currently:
                    {
                        // The checks run in this order and the first matching command type wins.
                        // For example, after a ServerRequestMagazineCapacity was sent, Currently:
                        // becomes ClientMagazineCapacityResponse.
                        if (_fentetroCommunicator.LastSerialCommand is ServerIrModeRequest)
                        {
                            return Send(new ClientIrModeResponse(ComPort, data));
                        }

                        if (_fentetroCommunicator.LastSerialCommand is ServerRequestMagazineCapacity)
                        {
                            return Send(new ClientMagazineCapacityResponse(ComPort, data));
                        }

                        if (_fentetroCommunicator.LastSerialCommand is ServerWriteLaserSet)
                        {
                            return Send(new ClientLaserSetResponse(ComPort, data));
                        }

                        // Any other last command falls back to the sub type reply; so does a null
                        // one, because "is" is false for null.
                        return Send(new ClientRequestDeviceSubTypeResponse(ComPort, data));
                    }
                case SubTypeWriteResponse:
                    return Send(new ClientWriteDeviceSubTypeResponse(ComPort, data));
                case AcknowledgeCO2Capacity:
                    return Send(new ClientWriteCO2CapacityResponse(ComPort, data));
                case CO2CapacityResponse:
                    return Send(new ClientRequestCO2CapacityResponse(ComPort, data));
                case MagazineInserted:
                    return Send(new ClientMagazineInserted(ComPort, data));
                case MagazineRemoved:
                    return Send(new ClientMagazineRemoved(ComPort, data));
                case HeadbandInfo:
                    // Both info phrases use the same message class and differ only in the
                    // DeviceType passed in.
                    return Send(new ClientInfoResponse(ComPort, data, DeviceType.HeadBand));
                case CO2RefilInfoMessage:
                    return Send(new ClientInfoResponse(ComPort, data, DeviceType.IrPistol785Nm));
                case UsbOperation:
                case UnlimitedAmmo:
                case Usaage:
                    // UsbOperation, UnlimitedAmmo and Usaage all produce the same USB operation
                    // acknowledgement.
                    return Send(new ClientAcknowledgeSettingUsbOperation(ComPort, data));
                case UsbOperationLegacy:
                    return Send(new ClientRequestUsbOperationResponse(ComPort, data));
                case GetStatus:
                    return Send(new ClientStatusResponse(ComPort, data));
                case MagazineDebuggingResponse:
                    // Publishes two messages built from the same data; only the second is returned
                    // to the caller.
                    Send(new ClientMagazineDebuggingResponse(ComPort, data));
                    return Send(new ClientMagazineIgnoreResponse(ComPort, data));
                case "Name set to:":
                case "Sets the local Name, currently:":
                    return Send(new ClientNameResponse(ComPort, data));
                case WriteHeroBlastIrModeResponse:
                    return Send(new ClientWriteHeroBlastIrModeResponse(ComPort, data));
                case WritePulseLengthResponse:
                    return Send(new ClientWritePulseLengthResponse(ComPort, data));
                case RequestPulseLengthResponse:
                    return Send(new ClientRequestPulseLengthResponse(ComPort, data));
                case "Local id set to:":
                case "Sets the local IR id [1 - 2047], currently:":
                    return Send(new ClientLocalIdResponse(ComPort, data));
                case AmmoAlarmResponse:
                    return Send(new ClientAlarmAmmoResponse(ComPort, data));
                case "Arming time set to(ms):":
                    return Send(new ClientAcknowledgeArmingMilliseconds(ComPort, data));
                case "Detonation frequency set to(ms):":
                    return Send(new ClientAcknowledgeDetonationFrequencyMilliseconds(ComPort, data));
                case "Detonation time set to(ms):":
                    return Send(new ClientAcknowledgeDetonationMilliseconds(ComPort, data));
                case "ir led level set to:":
                    return Send(new ClientAcknowledgeIrLedOutput(ComPort, data));
                case "Recovery time set to(ms):":
                    return Send(new ClientAcknowledgeRecoveryMilliseconds(ComPort, data));
                case "RGB values are set to:":
                    return Send(new ClientAcknowledgeRedGreenBlue(ComPort, data));
                case "Magazine size set to ":
                case "Sets the Magazine size, currently":
                    return Send(new ClientMagazineSizeResponse(ComPort, data));
                case "785nm Lane set to ":
                case "Sets the 785nm lane, currently ":
                    return Send(new ClientLaserLaneResponse(ComPort, data));
                case "(116)":
                    return Send(new ClientLaserLaneTimingResponse(ComPort, data));
                case "IR Laser module to:":
                    // The same ClientLaserSetResponse type also comes from Currently: after a
                    // ServerWriteLaserSet command.
                    return Send(new ClientLaserSetResponse(ComPort, data));
                case "[Data Complete]":
                    return Send(new ClientLaserDataResponse(ComPort, data));
                case "Sets Display Flashlight (on/off), currently:":
                case "Sets Display Shield (on/off), currently:":
                    return Send(new ClientSmartDeviceDisplaySettingResponse(ComPort, data));
                case "Setting Display Shield to:":
                case "Setting Display Flashlight to:":
                    return Send(new ClientSmartDeviceWriteSettingResponse(ComPort, data));
                case "Sets Half Grip Button, currently:":
                case "Sets Half Trigger Effect, currently:":
                    return Send(new ClientTriggerSettingResponse(ComPort, data));
                case "Setting Grip Button Effect to: ":
                case "Setting Half Trigger Effect to: ":
                    return Send(new ClientTriggerWriteSettingResponse(ComPort, data));
                case "Slamfire enabled set to:":
                case "Sets Slamfire enabled on or off. Current:":
                    return Send(new ClientSlamFireResponse(ComPort, data));
                case "Custom magazine capacity to:":
                    // Shares ClientMagazineCapacityResponse with the Currently: reply that follows
                    // ServerRequestMagazineCapacity.
                    return Send(new ClientMagazineCapacityResponse(ComPort, data));
                case "FIXED ASSET timeout:":
                    return Send(new ClientFixedAssetResponse(ComPort, data));
                // Terms with no case, such as GetSettings, land here: nothing is published and
                // CreateMessage returns null.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Feeds the buffer one character at a time into the shared matcher and stops at the first
        /// node that reports a match. Only the earliest-ending term counts, and the text after it
        /// is ignored. Without a match it returns the last node reached; an empty buffer returns
        /// the new root node unchanged.
        /// </summary>
        private ICharacterNode SearchMessageBufferForMatch(string messageBuffer)
        {
            var result = (ICharacterNode) new RootCharacterNode();
            foreach (var character in messageBuffer)
            {
                result = _ahoCorasickStringMatcher.Seek(character);
                if (result.IsMatch)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Publishes on the event hub before returning, so the caller gets the same instance that
        /// subscribers received.
        /// </summary>
        private ISerialMessage Send<TEntity>(TEntity messageEntity) where TEntity : class, ISerialMessage
        {
            EventHub.Publish(messageEntity);

            return messageEntity;
        }

        #endregion Methods
    }
}
