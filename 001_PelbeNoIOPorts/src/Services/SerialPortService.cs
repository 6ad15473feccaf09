/*
 * Turns one device connection into blocking request and reply calls. Each public Send method
 * builds a single device command, sends it on a thread-pool thread, and blocks the caller until a
 * matching reply is published on the event hub or a timeout passes. Replies arrive through the
 * private On handlers at the end of the class. Each handler drops messages for other ports, caches
 * the reply in a per-type field and signals the one shared AutoResetEvent that DidMessageSend
 * waits on. Most query methods return that cached reply, or null on timeout, while write and
 * control methods report only whether a reply came back in time.
 */
using System;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.IO.Ports.Zigbee.DeviceSettings.Commands;
using PelbeNo.IO.Ports.Zigbee.DeviceSettings.Messages;

namespace PelbeNo.IO.Ports.Services
{
	/// <summary>
	/// Provides a simple interface for communicating for update devices over a serial port
	/// </summary>
	public class SerialPortService : ISerialPortService
    {
        /// <summary>
        /// Hub on which parsed device replies are published. DidMessageSend subscribes a handler
        /// here for the length of one request and removes it after the wait, so no handler stays
        /// attached between calls.
        /// </summary>
        private readonly IEventHub _eventHub;
        /// <summary>
        /// Factory installed on the communicator before every DeviceCommand send. Its concrete type
        /// also decides whether Ready sets the update flag and whether DidMessageSend sends through
        /// the CCM path.
        /// </summary>
        private readonly ISerialMessageFactory _serialMessageFactory;
        /// <summary>
        /// Each field from here down holds the latest reply of its type whose port matched, written
        /// by its On handler and read by the Send method once the wait succeeds. Values outlive the
        /// call and are overwritten by the next reply of that type. Write methods that share a
        /// handler with a read method refresh the same field, so a successful arming write also
        /// replaces what the last arming read returned.
        /// </summary>
        private ClientAcknowledgeArmingMilliseconds _clientAcknowledgeArmingMilliseconds;
        private ClientAcknowledgeCommandModuleZigbeeChannel _clientAcknowledgeCommandModuleZigbeeChannel;
        private ClientAcknowledgeConsoleDeviceZigbeeChannel _clientAcknowledgeConsoleDeviceZigbeeChannel;
        private ClientAcknowledgeDetonationFrequencyMilliseconds _clientAcknowledgeDetonationFrequencyMilliseconds;
        private ClientAcknowledgeDetonationMilliseconds _clientAcknowledgeDetonationMilliseconds;
        private ClientAcknowledgeIrLedOutput _clientAcknowledgeIrLedOutput;
        private ClientAcknowledgeRecoveryMilliseconds _clientAcknowledgeRecoveryMilliseconds;
        private ClientAcknowledgeRedGreenBlue _clientAcknowledgeRedGreenBlue;
        private ClientAcknowledgeSettingUsbOperation _clientAcknowledgeSettingUsbOperation;
        private ClientAcknowledgeSoftwareVersion _clientAcknowledgeSoftwareVersion;
        private ClientIrModeResponse _clientIrModeResponse;
        private ClientInfoResponse _clientInfoResponse;
        private ClientLocalIdResponse _clientLocalIdResponse;
        private ClientMagazineCapacityResponse _clientMagazineCapacityResponse;
        private ClientMagazineSizeResponse _clientMagazineSizeResponse;
        private ClientMagazineIgnoreResponse _clientMagazineIgnoreResponse;
        private ClientNameResponse _clientNameResponse;
        private ClientAlarmAmmoResponse _clientRequestAlarmAmmoResponse;
        private ClientRequestCO2CapacityResponse _clientRequestCo2CapacityResponse;
        private ClientRequestUsbOperationResponse _clientRequestUsbOperationResponse;
        private ClientRequestDeviceSubTypeResponse _clientRequestDeviceSubTypeResponse;
        private ClientRequestPulseLengthResponse _clientRequestPulseLengthResponse;
        private ClientSlamFireResponse _clientSlamFireResponse;
        private ClientStatusResponse _clientStatusResponse;
        private ClientZigbeeAddressResponse _clientZigbeeAddressResponse;
        private ClientZigbeeVersionResponse _clientZigbeeVersionResponse;
        private ClientCcmZigbeeChannel _clientCcmZigbeeChannel;
        private ClientCcmVersion _clientCcmVersion;
        private ClientCcmZigbeeAddress _clientCcmZigbeeAddress;
        private ClientLaserLaneResponse _clientLaserLaneResponse;
        private ClientLaserLaneTimingResponse _clientLaserLaneTimingResponse;
        private ClientLaserSetResponse _clientLaserSetResponse;
        private ClientLaserDataResponse _clientLaserDataResponse;
        private ClientCcmMyAddress _clientCcmMyAddress;
        private ClientCcmRadioRetry _clientCcmRadioRetry;
        private ClientSmartDeviceDisplaySettingResponse _clientSmartDeviceDisplaySettingResponse;
        private ClientSmartDeviceWriteSettingResponse _clientSmartDeviceWriteSettingResponse;
        /// <summary>
        /// Filled by the two OnClientTriggerSettingResponse overloads. The trigger read returns
        /// this field and the trigger write returns the next one, so neither call overwrites the
        /// other's result.
        /// </summary>
        private ClientTriggerSettingResponse _clientHalfTriggerSettingResponse;
        private ClientTriggerWriteSettingResponse _clientHalfTriggerWriteSettingResponse;
        private ClientFixedAssetResponse _clientFixedAssetResponse;

        /// <summary>
        /// Convenience constructor. It builds a HostDeviceSettingsMessageFactory from the device
        /// information's port and the same communicator, takes the device type from that
        /// information, resolves the event hub from Container, and then defers to the full
        /// constructor.
        /// </summary>
        public SerialPortService(IFentetroCommunicator fentetroCommunicator, IDeviceSoftwareInformation deviceSoftwareInformation)
            : this(fentetroCommunicator, deviceSoftwareInformation.DeviceType, new HostDeviceSettingsMessageFactory(deviceSoftwareInformation.ComPort, fentetroCommunicator), Container.GetObject<IEventHub>()) {}

        /// <summary>
        /// Lets the caller supply the message factory while the event hub is still resolved from
        /// Container.
        /// </summary>
        public SerialPortService(IFentetroCommunicator fentetroCommunicator, DeviceType deviceType, ISerialMessageFactory serialMessageFactory) : this(fentetroCommunicator, deviceType, serialMessageFactory, Container.GetObject<IEventHub>()) { }

        /// <summary>
        /// Stores the dependencies without checking them. A null event hub therefore only shows up
        /// when the first request calls Subscribe.
        /// </summary>
        public SerialPortService(IFentetroCommunicator fentetroCommunicator, DeviceType deviceType, ISerialMessageFactory serialMessageFactory, IEventHub eventHub)
        {
            FentetroCommunicator = fentetroCommunicator;
            DeviceType = deviceType;
            _serialMessageFactory = serialMessageFactory;
            _eventHub = eventHub;
        }

        /// <summary>
        /// Fixed for the lifetime of the service and passed into the commands that take a device
        /// type, such as IR mode, sub-type, local ID, erase settings and the console Zigbee
        /// channel. SendServerWriteCoreDeviceType does not change it.
        /// </summary>
        public DeviceType DeviceType { get; }

        public IFentetroCommunicator FentetroCommunicator { get; }

        /// <summary>
        /// Defers to the communicator. The same test decides which published replies most of the
        /// handlers below accept.
        /// </summary>
        public bool IsPortMatch(string comPort)
        {
            return FentetroCommunicator.IsPortMatch(comPort);
        }

        /// <summary>
        /// Acts only when the factory is an UpdateDeviceMessageFactory, setting its
        /// IsRebootingFromCommunicationProcessorUpdate flag. For any other factory the call does
        /// nothing. The flag stays on the factory object, which DidMessageSend installs on the
        /// communicator before every later DeviceCommand send.
        /// </summary>
        public void Ready()
        {
            switch (_serialMessageFactory)
            {
                case UpdateDeviceMessageFactory updateDeviceMessageFactory:
                    updateDeviceMessageFactory.IsRebootingFromCommunicationProcessorUpdate = true;
                    break;
            }
        }

        /// <summary>
        /// Writes the alarm value and waits up to 1 s. The reply type is the same as the alarm
        /// read's, but OnClientWriteAmmoAlarmResponse only signals. A write therefore leaves the
        /// reply cached by SendServerRequestAlarmAmmo unchanged.
        /// </summary>
        public bool SendServerAmmoAlarm(byte alarmValue)
        {
            var deviceCommand = new ServerWriteAlarmAmmo(FentetroCommunicator, alarmValue);
            return DidMessageSend<ClientAlarmAmmoResponse>(OnClientWriteAmmoAlarmResponse, deviceCommand, 1000);
        }

        public bool SendServerEnterCommandModuleSettings()
        {
            // Blocks the caller for 1.5 s before the command is even built. Together with the 10 s
            // reply timeout, one call can take up to 11.5 s.
            Thread.Sleep(1500);
            var deviceCommand = new ServerEnterCommandModuleSettings(FentetroCommunicator);
            return DidMessageSend<ClientAcknowledgeCommandModuleSettings>(OnClientAcknowledgeCommandModuleSettings, deviceCommand, 10000);
        }

        public ClientCcmZigbeeChannel SendServerCcmZigbeeChannel(string hexValue = null)
        {
            // hexValue is handed to the command unchanged, including the null default. The reply
            // is matched by its PortName against the communicator's port, not by IsPortMatch.
            var deviceCommand = new ServerCcmZigbeeChannel(FentetroCommunicator.ComPort, hexValue);
            // Reply types with a PortName are matched by OnClientCcm handlers. No timeout is given
            // here, so the default of whichever DidMessageSend overload fits the command type
            // applies.
            if (!DidMessageSend<ClientCcmZigbeeChannel>(OnClientCcmZigbeeChannel, deviceCommand))
            {
                return null;
            }
            return _clientCcmZigbeeChannel;
        }

        public ClientCcmMyAddress SendServerCcmMyAddress(short myAddress)
        {
            // The address is handed to the command unchanged, and the device's reply is returned
            // as the result.
            var deviceCommand = new ServerCcmMyAddress(FentetroCommunicator.ComPort, myAddress);
            if (!DidMessageSend<ClientCcmMyAddress>(OnClientCcmMyAddress, deviceCommand))
            {
                return null;
            }
            return _clientCcmMyAddress;
        }

        public ClientCcmRadioRetry SendServerCcmRadioRetry()
        {
            // The retry value is fixed at 3 in this call, and callers cannot choose it.
            var deviceCommand = new ServerCcmRadioRetry(FentetroCommunicator.ComPort, 3);
            if (!DidMessageSend<ClientCcmRadioRetry>(OnClientCcmRadioRetry, deviceCommand))
            {
                return null;
            }
            return _clientCcmRadioRetry;
        }

        public bool SendServerCcmCommitSettings()
        {
            var deviceCommand = new ServerCcmCommitSettings(FentetroCommunicator.ComPort);
            // Returns only whether the commit reply arrived. OnClientCcmCommitSettings caches
            // nothing.
            return DidMessageSend<ClientCcmCommitSettings>(OnClientCcmCommitSettings, deviceCommand);
        }

        public ClientCcmVersion SendServerCcmVersion()
        {
            // The version reply is cached by OnClientCcmVersion and returned only when the wait
            // succeeded.
            var deviceCommand = new ServerCcmVersion(FentetroCommunicator.ComPort);
            if (!DidMessageSend<ClientCcmVersion>(OnClientCcmVersion, deviceCommand))
            {
                return null;
            }
            return _clientCcmVersion;
        }

        public ClientAcknowledgeCommandModuleZigbeeAddress SendServerCcmZigbeeAddress()
        {
            // Stays empty unless a leading part arrives. This is what the method returns if none
            // of the attempts gets one.
            var result = string.Empty;
            // Makes up to five attempts. Each attempt asks for the leading part (flag true), then
            // the trailing part (flag false), and joins them as strings. For example, replies "AB"
            // and then "CD" produce "ABCD".
            for (var i = 0; i < 5; i++)
            {
                // A new command object is built for every attempt. The flag picks which part of
                // the address is requested.
                var deviceCommand = new ServerCcmZigbeeAddress(FentetroCommunicator.ComPort, true);
                // A missing reply ends the whole method with null at once, without trying the
                // remaining attempts.
                if (!DidMessageSend<ClientCcmZigbeeAddress>(OnClientCcmZigbeeAddress, deviceCommand))
                {
                    return null;
                }

                // This sleep and the next add a fixed 1 s pause after every reply before its
                // Address is read.
                Thread.Sleep(500);

                Thread.Sleep(500);
                // A reply with a null Address costs another 500 ms, and the loop moves on to the
                // next attempt.
                if (_clientCcmZigbeeAddress?.Address == null)
                {
                    Thread.Sleep(500);
                }
                else
                {
                    // Assignment, not append, so any leading part kept from an earlier attempt is
                    // replaced by this one.
                    result = _clientCcmZigbeeAddress?.Address ?? string.Empty;
                    deviceCommand = new ServerCcmZigbeeAddress(FentetroCommunicator.ComPort, false);
                    // Reuses the same local for the second request with the flag cleared. It goes
                    // through the same handler and field as the first.
                    if (!DidMessageSend<ClientCcmZigbeeAddress>(OnClientCcmZigbeeAddress, deviceCommand))
                    {
                        return null;
                    }

                    // A null trailing part costs 500 ms and starts a new attempt. result still
                    // holds the leading part, so on the fifth attempt the method returns the
                    // leading part alone.
                    if (_clientCcmZigbeeAddress?.Address == null)
                    {
                        Thread.Sleep(500);
                    }
                    else
                    {
                        // Joins the trailing part onto the leading part and stops looping. With
                        // leading "AB" and trailing "CD", result becomes "ABCD".
                        result += _clientCcmZigbeeAddress.Address;
                        break;
                    }
                }
            }

            // Never null once the loop has run. The address is empty, only the leading part, or
            // the full joined address, depending on how far the last attempt got.
            return new ClientAcknowledgeCommandModuleZigbeeAddress(result);
        }

        public ClientLaserLaneResponse SendServerLaserLaneRequest()
        {
            var deviceCommand = new ServerRequestLaserLane(FentetroCommunicator);
            // Waits up to 3 s. The same handler and field also receive the reply to
            // SendServerWrite785NanoMeterLane, so a write refreshes this cached value.
            if(!DidMessageSend<ClientLaserLaneResponse>(OnClientLaserLaneResponse, deviceCommand, 3000))
            {
                return null;
            }
            return _clientLaserLaneResponse;
        }

        public ClientLaserLaneTimingResponse SendServerLaserLaneTimingRequest()
        {
            var deviceCommand = new ServerRequestLaserLaneTiming(FentetroCommunicator);
            // Shares its handler and field with SendServerWrite785NanoMeterLaneTiming.
            if (!DidMessageSend<ClientLaserLaneTimingResponse>(OnClientLaserLaneTimingResponse, deviceCommand, 3000))
            {
                return null;
            }
            return _clientLaserLaneTimingResponse;
        }

        public bool SendServerEraseCommunicationProcessorDeviceCommand()
        {
            var deviceCommand = new ServerEraseCommunicationProcessorDeviceCommand(FentetroCommunicator);
            // Waits up to 8 s, the longest of the bootloader calls. Every bootloader-type call is
            // acknowledged by the same ClientAcknowledgeBootloaderCommand reply, which carries no
            // payload here.
            return DidMessageSend<ClientAcknowledgeBootloaderCommand>(OnClientAcknowledgeBootloaderCommand, deviceCommand, 8000);
        }

        public bool SendServerEraseDeviceSettingCommand()
        {
            var deviceCommand = new ServerEraseDeviceSettings(FentetroCommunicator, DeviceType);
            // Success means the device reported a completed restart within 5 s, the same reply
            // type that SendServerReset waits for.
            return DidMessageSend<ClientAcknowledgeConsoleDeviceRestartComplete>(OnClientAcknowledgeConsoleDeviceApplicationRestartComplete, deviceCommand, 5000);
        }

        public bool SendServerExitCommandModuleSettings()
        {
            var deviceCommand = new ServerExitCommandModuleSettings(FentetroCommunicator);
            // Uses the same acknowledgement type and handler as entering settings and writing the
            // Zigbee channel, but waits only 5 s.
            return DidMessageSend<ClientAcknowledgeCommandModuleSettings>(OnClientAcknowledgeCommandModuleSettings, deviceCommand, 5000);
        }

        public bool SendServerForceCommunicationProcessorBootloaderDeviceCommand()
        {
            var deviceCommand = new ServerForceCommunicationProcessorBootloaderDeviceCommand(FentetroCommunicator);
            // Acknowledged by the shared bootloader reply within 3 s.
            return DidMessageSend<ClientAcknowledgeBootloaderCommand>(OnClientAcknowledgeBootloaderCommand, deviceCommand, 3000);
        }

        public bool SendServerForceDeviceBootloader(bool isConsoleVersion)
        {
            // isConsoleVersion is passed to the command unchanged. Its own acknowledgement type is
            // accepted within 3 s.
            var deviceCommand = new ServerForceDeviceBootloader(FentetroCommunicator, isConsoleVersion);
            return DidMessageSend<ClientAcknowledgeForceDeviceBootloader>(OnClientAcknowledgeForceDeviceBootloader, deviceCommand, 3000);
        }

        public ClientAcknowledgeSettingUsbOperation SendServerGetSettings()
        {
            var deviceCommand = new ServerGetSettings(FentetroCommunicator);       
            // Shares its handler and cached field with SendServerWriteSetting, so either call
            // returns the latest settings acknowledgement for this port.
            if (!DidMessageSend<ClientAcknowledgeSettingUsbOperation>(OnClientAcknowledgeSettingUsbOperation, deviceCommand, 5000))
            {
                return null;
            }
            return _clientAcknowledgeSettingUsbOperation;
        }

        public ClientIrModeResponse SendServerIrModeRequest()
        {
            // Built with this service's DeviceType and waits up to 5 s for the IR mode reply.
            var deviceCommand = new ServerIrModeRequest(FentetroCommunicator, DeviceType);
            if (!DidMessageSend<ClientIrModeResponse>(OnClientIrModeResponse, deviceCommand, 5000))
            {
                return null;
            }
            return _clientIrModeResponse;
        }

        public ClientInfoResponse SendServerInfoRequest()
        {
            var deviceCommand = new ServerInfoCommand(FentetroCommunicator);
            // Its handler filters with this class's IsPortMatch, which defers to the same
            // communicator test that the other handlers call directly.
            if (!DidMessageSend<ClientInfoResponse>(OnClientInfoResponse, deviceCommand, 5000))
            {
                return null;
            }
            return _clientInfoResponse;
        }

        public ClientAlarmAmmoResponse SendServerRequestAlarmAmmo()
        {
            var deviceCommand = new ServerRequestAlarmAmmo(FentetroCommunicator);
            // Uses OnClientRequestAlarmAmmoResponse, which caches the reply, unlike the write path
            // that waits on the same reply type but caches nothing.
            if (!DidMessageSend<ClientAlarmAmmoResponse>(OnClientRequestAlarmAmmoResponse, deviceCommand, 1000))
            {
                return null;
            }
            return _clientRequestAlarmAmmoResponse;
        }

        public ClientAcknowledgeArmingMilliseconds SendServerRequestArmingMilliseconds()
        {
            // A single RequestSettingCommand class serves several settings. The
            // UsbDeviceCommandType argument selects which value is asked for, and the reply type
            // selects the handler.
            var deviceCommand = new RequestSettingCommand(UsbDeviceCommandType.ServerRequestArmingMilliseconds, FentetroCommunicator);
            if (!DidMessageSend<ClientAcknowledgeArmingMilliseconds>(OnClientAcknowledgeArmingMilliseconds, deviceCommand))
            {
                return null;
            }
            return _clientAcknowledgeArmingMilliseconds;
        }

        public IDeviceSoftwareInformation SendServerRequestBootloaderVersion()
        {
            var deviceCommand = new ServerRequestBootloaderVersion(FentetroCommunicator);
            // Shares OnClientAcknowledgeSoftwareVersion and its field with
            // SendServerRequestConsoleVersion. The reply is returned through the
            // IDeviceSoftwareInformation interface.
            if (!DidMessageSend<ClientAcknowledgeSoftwareVersion>(OnClientAcknowledgeSoftwareVersion, deviceCommand))
            {
                return null;
            }
            return _clientAcknowledgeSoftwareVersion;
        }

        public ClientRequestCO2CapacityResponse SendServerRequestCo2Capacity()
        {
            var deviceCommand = new ServerRequestCO2Capacity(FentetroCommunicator);
            // Waits up to 1 s. The CO2 write uses a different reply type and handler, so a write
            // does not refresh this cached value.
            if (!DidMessageSend<ClientRequestCO2CapacityResponse>(OnClientRequestCo2CapacityResponse, deviceCommand, 1000))
            {
                return null;
            }
            return _clientRequestCo2CapacityResponse;
        }

        public ClientAcknowledgeConsoleDeviceZigbeeChannel SendServerRequestConsoleDeviceZigbeeChannel()
        {
            var deviceCommand = new ServerRequestConsoleDeviceZigbeeChannel(FentetroCommunicator, DeviceType);
            // The device type goes into the command. Writing the channel is acknowledged by a
            // restart request rather than by this reply type.
            if (!DidMessageSend<ClientAcknowledgeConsoleDeviceZigbeeChannel>(OnClientAcknowledgeConsoleDeviceZigbeeChannel, deviceCommand))
            {
                return null;
            }
            return _clientAcknowledgeConsoleDeviceZigbeeChannel;
        }

        public IDeviceSoftwareInformation SendServerRequestConsoleVersion()
        {
            var deviceCommand = new ServerRequestConsoleVersion(FentetroCommunicator);
            // Same reply type, handler and field as the bootloader version request, so whichever
            // of the two calls ran last decides the cached value.
            if (!DidMessageSend<ClientAcknowledgeSoftwareVersion>(OnClientAcknowledgeSoftwareVersion, deviceCommand))
            {
                return null;
            }
            return _clientAcknowledgeSoftwareVersion;
        }

        public ClientAcknowledgeDetonationFrequencyMilliseconds SendServerRequestDetonationFrequencyMilliseconds()
        {
            var deviceCommand = new RequestSettingCommand(UsbDeviceCommandType.ServerRequestDetonationFrequencyMilliseconds, FentetroCommunicator);
            // Shares its handler and field with SendServerWriteDetonationFrequencyMilliseconds.
            if (!DidMessageSend<ClientAcknowledgeDetonationFrequencyMilliseconds>(OnClientAcknowledgeDetonationFrequencyMilliseconds, deviceCommand))
            {
                return null;
            }
            return _clientAcknowledgeDetonationFrequencyMilliseconds;
        }

        public ClientAcknowledgeDetonationMilliseconds SendServerRequestDetonationMilliseconds()
        {
            var deviceCommand = new RequestSettingCommand(UsbDeviceCommandType.ServerRequestDetonationMilliseconds, FentetroCommunicator);
            // Shares its handler and field with SendServerWriteDetonationMilliseconds.
            if (!DidMessageSend<ClientAcknowledgeDetonationMilliseconds>(OnClientAcknowledgeDetonationMilliseconds, deviceCommand))
            {
                return null;
            }
            return _clientAcknowledgeDetonationMilliseconds;
        }

        public ClientRequestDeviceSubTypeResponse SendServerRequestDeviceSubType()
        {
            var deviceCommand = new ServerRequestDeviceSubType(FentetroCommunicator, DeviceType);
            // Waits up to 2 s. The sub-type write is acknowledged by
            // ClientWriteDeviceSubTypeResponse, which is not cached.
            if (!DidMessageSend<ClientRequestDeviceSubTypeResponse>(OnClientRequestDeviceSubTypeResponse, deviceCommand, 2000))
            {
                return null;
            }
            return _clientRequestDeviceSubTypeResponse;
        }

        public ClientAcknowledgeIrLedOutput SendServerRequestIrLedOutput()
        {
            var deviceCommand = new RequestSettingCommand(UsbDeviceCommandType.ServerRequestIrLedOutput, FentetroCommunicator);
            // Shares its handler and field with SendServerWriteIrLedOutput.
            if (!DidMessageSend<ClientAcknowledgeIrLedOutput>(OnClientAcknowledgeIrLedOutput, deviceCommand))
            {
                return null;
            }
            return _clientAcknowledgeIrLedOutput;
        }

        public ClientLocalIdResponse SendServerRequestLocalId()
        {
            var deviceCommand = new ServerGetLocalIdCommand(FentetroCommunicator, DeviceType);
            // Shares OnClientLocalIdResponse with SendServerWriteLocalId, so a successful write
            // also replaces this cached reply.
            if (!DidMessageSend<ClientLocalIdResponse>(OnClientLocalIdResponse, deviceCommand, 2000))
            {
                return null;
            }
            return _clientLocalIdResponse;
        }

        public ClientMagazineCapacityResponse SendServerRequestMagazineCapacity()
        {
            var deviceCommand = new ServerRequestMagazineCapacity(FentetroCommunicator);
            // Default 3 s timeout. The capacity write uses the same reply type and handler.
            if (!DidMessageSend<ClientMagazineCapacityResponse>(OnClientMagazineCapacityResponse, deviceCommand))
            {
                return null;
            }
            return _clientMagazineCapacityResponse;
        }

        public ClientMagazineSizeResponse SendServerRequestMagazineSize()
        {
            var deviceCommand = new ServerRequestMagazineSize(FentetroCommunicator);
            // Default 3 s timeout. The size write uses the same reply type and handler.
            if (!DidMessageSend<ClientMagazineSizeResponse>(OnClientMagazineSizeResponse, deviceCommand))
            {
                return null;
            }
            return _clientMagazineSizeResponse;
        }

        public ClientRequestPulseLengthResponse SendServerRequestPulseLength()
        {
            var deviceCommand = new ServerRequestPulseLength(FentetroCommunicator);
            // The pulse length write uses a different reply type, so it does not refresh this
            // field.
            if (!DidMessageSend<ClientRequestPulseLengthResponse>(OnClientRequestPulseLengthResponse, deviceCommand))
            {
                return null;
            }
            return _clientRequestPulseLengthResponse;
        }

        public ClientAcknowledgeRecoveryMilliseconds SendServerRequestRecoveryMilliseconds()
        {
            var deviceCommand = new RequestSettingCommand(UsbDeviceCommandType.ServerRequestRecoveryMilliseconds, FentetroCommunicator);
            // Shares its handler and field with SendServerWriteRecoveryMilliseconds.
            if (!DidMessageSend<ClientAcknowledgeRecoveryMilliseconds>(OnClientAcknowledgeRecoveryMilliseconds, deviceCommand))
            {
                return null;
            }
            return _clientAcknowledgeRecoveryMilliseconds;
        }

        public ClientAcknowledgeRedGreenBlue SendServerRequestRedGreenBlue()
        {
            var deviceCommand = new RequestSettingCommand(UsbDeviceCommandType.ServerRequestRedGreenBlue, FentetroCommunicator);
            // Shares its handler and field with SendServerWriteRedGreenBlue.
            if (!DidMessageSend<ClientAcknowledgeRedGreenBlue>(OnClientAcknowledgeRedGreenBlue, deviceCommand))
            {
                return null;
            }
            return _clientAcknowledgeRedGreenBlue;
        }

        public ClientSlamFireResponse SendServerRequestSlamFire()
        {
            var deviceCommand = new ServerRequestSlamFire(FentetroCommunicator);
            // Shares its handler and field with SendServerWriteSlamFire.
            if (!DidMessageSend<ClientSlamFireResponse>(OnClientSlamFireResponse, deviceCommand))
            {
                return null;
            }
            return _clientSlamFireResponse;
        }

        public ClientAcknowledgeCommandModuleZigbeeAddress SendServerRequestZigbeeAddress()
        {
            // The first request (flag true) fills AddressHigh, and the second (flag false) fills
            // AddressLow. The method has no retry loop, so a missing reply returns null straight
            // away.
            var deviceCommand = new ServerRequestZigbeeAddress(FentetroCommunicator, true);
            if (!DidMessageSend<ClientZigbeeAddressResponse>(OnClientZigbeeAddressResponse, deviceCommand))
            {
                return null;
            }

            // Read right after the first successful wait, before the second request can overwrite
            // the shared _clientZigbeeAddressResponse field.
            var result = _clientZigbeeAddressResponse.AddressHigh;

            deviceCommand = new ServerRequestZigbeeAddress(FentetroCommunicator, false);
            if (!DidMessageSend<ClientZigbeeAddressResponse>(OnClientZigbeeAddressResponse, deviceCommand))
            {
                return null;
            }

            // Appends the low part to the high part, so high "AB" and low "CD" produce "ABCD" for
            // the acknowledgement.
            result += _clientZigbeeAddressResponse.AddressLow;
            return new ClientAcknowledgeCommandModuleZigbeeAddress(result);
        }

        public ClientAcknowledgeCommandModuleZigbeeChannel SendServerRequestZigbeeChannel()
        {
            var deviceCommand = new ServerRequestZigbeeChannel(FentetroCommunicator);
            // Waits up to 5 s. Writing the channel is acknowledged by a different reply,
            // ClientAcknowledgeCommandModuleSettings.
            if (!DidMessageSend<ClientAcknowledgeCommandModuleZigbeeChannel>(OnClientAcknowledgeCommandModuleZigbeeChannel, deviceCommand, 5000))
            {
                return null;
            }
            return _clientAcknowledgeCommandModuleZigbeeChannel;
        }

        public ClientZigbeeVersionResponse SendServerRequestZigbeeVersion()
        {
            var deviceCommand = new ServerRequestZigbeeVersion(FentetroCommunicator);
            // Uses the default 3 s timeout and returns the cached version reply.
            if (!DidMessageSend<ClientZigbeeVersionResponse>(OnClientZigbeeVersionResponse, deviceCommand))
            {
                return null;
            }
            return _clientZigbeeVersionResponse;
        }

        public bool SendServerReset(SoftwareState state = SoftwareState.Application)
        {
            var deviceCommand = new ServerReset(FentetroCommunicator, state);
            // By default this asks for a restart into the application. Success means a
            // restart-complete reply arrived within the default 3 s.
            return DidMessageSend<ClientAcknowledgeConsoleDeviceRestartComplete>(OnClientAcknowledgeConsoleDeviceApplicationRestartComplete, deviceCommand);
        }

        public bool SendServerSetMagazineDebug(bool usbOperationEnabled)
        {
            var deviceCommand = new ServerSetMagazineDebug(FentetroCommunicator, true);
            // Waits only 500 ms for the magazine debugging reply. Its handler signals without
            // caching anything.
            return DidMessageSend<ClientMagazineDebuggingResponse>(OnClientMagazineDebuggingResponse, deviceCommand, 500);
        }

        public ClientMagazineIgnoreResponse SendServerWriteMagazineIgnore(bool enabled)
        {
            var deviceCommand = new ServerWriteMagazineIgnore(FentetroCommunicator, enabled);
            // Returns the device's reply to the write. Read and write share
            // OnClientMagazineIgnoreResponse and its field.
            if (!DidMessageSend<ClientMagazineIgnoreResponse>(OnClientMagazineIgnoreResponse, deviceCommand, 500))
            {
                return null;
            }
            return _clientMagazineIgnoreResponse;
        }

        public ClientMagazineIgnoreResponse SendServerMagazineIgnoreRequest()
        {
            var deviceCommand = new ServerRequestMagazineIgnore(FentetroCommunicator);
            // Waits 500 ms. Shares its handler and field with SendServerWriteMagazineIgnore.
            if (!DidMessageSend<ClientMagazineIgnoreResponse>(OnClientMagazineIgnoreResponse, deviceCommand, 500))
            {
                return null;
            }
            return _clientMagazineIgnoreResponse;
        }

        public ClientNameResponse SendServerWriteName(string name)
        {
            var deviceCommand = new ServerWriteName(FentetroCommunicator, name);
            // Returns the device's name reply after the write. Read and write share handler and
            // field with a 500 ms timeout.
            if (!DidMessageSend<ClientNameResponse>(OnClientNameResponse, deviceCommand, 500))
            {
                return null;
            }
            return _clientNameResponse;
        }

        public ClientNameResponse SendServerNameRequest()
        {
            var deviceCommand = new ServerRequestName(FentetroCommunicator);
            // Same handler, field and 500 ms timeout as the name write.
            if (!DidMessageSend<ClientNameResponse>(OnClientNameResponse, deviceCommand, 500))
            {
                return null;
            }
            return _clientNameResponse;
        }

        public bool SendServerSetUsbOperation(bool usbOperationEnabled)
        {
            var deviceCommand = new ServerSetUsbOperation(FentetroCommunicator, usbOperationEnabled);
            // Success is the device asking for an application restart within 500 ms, not a direct
            // acknowledgement of the setting.
            return DidMessageSend<ClientRequestConsoleDeviceApplicationRestart>(OnClientRequestConsoleDeviceApplicationRestart, deviceCommand, 500);
        }

        public bool? SendServerGetUsbOperation()
        {
            var deviceCommand = new ServerRequestUsbOperation(FentetroCommunicator);
            // Declared as bool? but never null. It is true only when the reply arrived within 1 s
            // and both UsbOperation and IsValidAcknowledgement are set. The && short-circuit means
            // the cached field is only read after a successful wait.
            return DidMessageSend<ClientRequestUsbOperationResponse>(OnClientRequestUsbOperationResponse, deviceCommand, 1000) && _clientRequestUsbOperationResponse.UsbOperation && _clientRequestUsbOperationResponse.IsValidAcknowledgement;
        }

        public bool SendServerStartDeviceApplication()
        {
            var deviceCommand = new ServerStartDeviceApplication(FentetroCommunicator);
            // Acknowledged by the shared bootloader reply within 3 s.
            return DidMessageSend<ClientAcknowledgeBootloaderCommand>(OnClientAcknowledgeBootloaderCommand, deviceCommand, 3000);
        }

        public ClientStatusResponse SendServerStatusCommand()
        {
            var deviceCommand = new ServerStatusCommand(FentetroCommunicator);
            // Uses the default 3 s timeout and returns the cached status reply.
            if (!DidMessageSend<ClientStatusResponse>(OnClientStatusResponse, deviceCommand))
            {
                return null;
            }
            return _clientStatusResponse;
        }

        public bool SendServerUnlockBootloader()
        {
            var deviceCommand = new ServerUnlockBootloader(FentetroCommunicator);
            // Acknowledged by the shared bootloader reply within 3 s.
            return DidMessageSend<ClientAcknowledgeBootloaderCommand>(OnClientAcknowledgeBootloaderCommand, deviceCommand, 3000);
        }

        public bool SendServerUpdateDevice(byte pageNumber, byte[] page, byte calculatedCheckSum)
        {
            // Sends one page with its page number and the checksum the caller computed. Each page
            // must be acknowledged within 3 s before the call returns true.
            var deviceCommand = new ServerUpdateDevice(FentetroCommunicator, pageNumber, page, calculatedCheckSum);
            return DidMessageSend<ClientAcknowledgeBootloaderCommand>(OnClientAcknowledgeBootloaderCommand, deviceCommand, 3000);
        }

        public bool SendServerWriteArmingMilliseconds(int milliseconds)
        {
            var deviceCommand = new ServerWriteArmingMilliseconds(FentetroCommunicator, milliseconds);
            // A successful write also replaces the value that SendServerRequestArmingMilliseconds
            // last cached.
            return DidMessageSend<ClientAcknowledgeArmingMilliseconds>(OnClientAcknowledgeArmingMilliseconds, deviceCommand);
        }

        public bool SendServerWriteCo2Capacity(int co2Capacity)
        {
            var deviceCommand = new ServerWriteCO2Capacity(FentetroCommunicator, co2Capacity);
            // Waits 1 s for ClientWriteCO2CapacityResponse, whose handler caches nothing.
            return DidMessageSend<ClientWriteCO2CapacityResponse>(OnClientWriteCo2CapacityResponse, deviceCommand, 1000);
        }

        public bool SendServerWriteConsoleDeviceZigbeeChannel(string channel)
        {
            var deviceCommand = new ServerWriteConsoleDeviceZigbeeChannel(FentetroCommunicator, channel, DeviceType);
            // Success is a restart request from the device, the same signal as for
            // SendServerSetUsbOperation, within the default 3 s.
            return DidMessageSend<ClientRequestConsoleDeviceApplicationRestart>(OnClientRequestConsoleDeviceApplicationRestart, deviceCommand);
        }

        public bool SendServerWriteDetonationFrequencyMilliseconds(int milliseconds)
        {
            var deviceCommand = new ServerWriteDetonationFrequencyMilliseconds(FentetroCommunicator, milliseconds);
            // Refreshes the cached detonation frequency through the shared handler.
            return DidMessageSend<ClientAcknowledgeDetonationFrequencyMilliseconds>(OnClientAcknowledgeDetonationFrequencyMilliseconds, deviceCommand);
        }

        public bool SendServerWriteDetonationMilliseconds(int milliseconds)
        {
            var deviceCommand = new ServerWriteDetonationMilliseconds(FentetroCommunicator, milliseconds);
            // Refreshes the cached detonation time through the shared handler.
            return DidMessageSend<ClientAcknowledgeDetonationMilliseconds>(OnClientAcknowledgeDetonationMilliseconds, deviceCommand);
        }

        public bool SendServerWriteDeviceSubType(SubType subType)
        {
            var deviceCommand = new ServerWriteDeviceSubType(FentetroCommunicator, subType, DeviceType);
            // Uses the service's DeviceType together with the new sub-type, and waits 1 s.
            return DidMessageSend<ClientWriteDeviceSubTypeResponse>(OnClientWriteDeviceSubTypeResponse, deviceCommand, 1000);
        }

        public bool SendServerWriteIrLedOutput(IrLedOuput irLedOuput)
        {
            var deviceCommand = new ServerWriteIrLedOutput(FentetroCommunicator, irLedOuput);
            // Refreshes the cached IR LED output through the shared handler.
            return DidMessageSend<ClientAcknowledgeIrLedOutput>(OnClientAcknowledgeIrLedOutput, deviceCommand);
        }

        public bool SendServerWriteLocalId(short infraredId)
        {
            var deviceCommand = new ServerWriteLocalIdCommand(FentetroCommunicator, infraredId);
            // Refreshes the cached local ID reply through the shared handler, waiting 2 s.
            return DidMessageSend<ClientLocalIdResponse>(OnClientLocalIdResponse, deviceCommand, 2000);
        }

        public bool SendServerWriteMagazineCapacity(int magazineCapacity)
        {
            var deviceCommand = new ServerWriteMagazineCapacity(FentetroCommunicator, magazineCapacity);
            // Refreshes the cached magazine capacity through the shared handler.
            return DidMessageSend<ClientMagazineCapacityResponse>(OnClientMagazineCapacityResponse, deviceCommand);
        }

        public bool SendServerWriteMagazineSize(int magazineSize)
        {
            var deviceCommand = new ServerWriteMagazineSize(FentetroCommunicator, magazineSize);
            // Refreshes the cached magazine size through the shared handler.
            return DidMessageSend<ClientMagazineSizeResponse>(OnClientMagazineSizeResponse, deviceCommand);
        }

        public bool SendServerWritePulseLength(int pulseLength)
        {
            var deviceCommand = new ServerWritePulseLength(FentetroCommunicator, pulseLength);
            // Waits up to 5 s for a dedicated write reply that is not cached.
            return DidMessageSend<ClientWritePulseLengthResponse>(OnClientWritePulseLengthResponse, deviceCommand, 5000);
        }

        public bool SendServerWriteRecoveryMilliseconds(int milliseconds)
        {
            var deviceCommand = new ServerWriteRecoveryMilliseconds(FentetroCommunicator, milliseconds);
            return DidMessageSend<ClientAcknowledgeRecoveryMilliseconds>(OnClientAcknowledgeRecoveryMilliseconds, deviceCommand);
        }

        public bool SendServerWriteRedGreenBlue(TeamColor teamColor)
        {
            var deviceCommand = new ServerWriteRedGreenBlue(FentetroCommunicator, teamColor);
            return DidMessageSend<ClientAcknowledgeRedGreenBlue>(OnClientAcknowledgeRedGreenBlue, deviceCommand);
        }

        public ClientAcknowledgeSettingUsbOperation SendServerWriteSetting(int number)
        {
            // Returns the settings acknowledgement, which is the same field that
            // SendServerGetSettings returns.
            var deviceCommand = new ServerWriteSetting(FentetroCommunicator, number);
            if (!DidMessageSend<ClientAcknowledgeSettingUsbOperation>(OnClientAcknowledgeSettingUsbOperation, deviceCommand, 5000))
            {
                return null;
            }
            return _clientAcknowledgeSettingUsbOperation;
        }

        public bool SendServerWriteSlamFire(bool enabled)
        {
            var deviceCommand = new ServerWriteSlamFire(FentetroCommunicator, enabled);
            // Refreshes the cached slam fire reply through the shared handler.
            return DidMessageSend<ClientSlamFireResponse>(OnClientSlamFireResponse, deviceCommand);
        }

        public bool SendServerWriteZigbeeChannel(string channel)
        {
            var deviceCommand = new ServerWriteZigbeeChannel(FentetroCommunicator, channel);
            // Acknowledged by the same reply type as entering and leaving command module settings,
            // within 5 s.
            return DidMessageSend<ClientAcknowledgeCommandModuleSettings>(OnClientAcknowledgeCommandModuleSettings, deviceCommand, 5000);
        }

        public bool ServerWriteHeroBlastIrModeRequest(GunOutputMode gunOutputMode)
        {
            // Passes both the requested output mode and the service's DeviceType, and waits 5 s
            // for an uncached reply.
            var deviceCommand = new ServerWriteHeroBlastIrModeRequest(FentetroCommunicator, gunOutputMode, DeviceType);
            return DidMessageSend<ClientWriteHeroBlastIrModeResponse>(OnClientWriteHeroBlastIrModeResponse, deviceCommand, 5000);
        }

        public ClientFixedAssetResponse SendServerRequestFixedAsset()
        {
            var deviceCommand = new ServerRequestFixedAsset(FentetroCommunicator);
            // Waits 1 s. SendServerWriteFixedAsset shares the handler and field.
            if(!DidMessageSend<ClientFixedAssetResponse>(OnClientFixedAssetResponse, deviceCommand, 1000))
            {
                return null;
            }
            return _clientFixedAssetResponse;
        }

        public bool SendServerWriteCoreDeviceType(DeviceType deviceType)
        {
            // Writes the type on the device only. The service's own DeviceType property is
            // get-only and keeps the value it was built with.
            var deviceCommand = new ServerSetDeviceType(FentetroCommunicator, deviceType);
            return DidMessageSend<ClientAcknowledgeDeviceTypeSet>(OnClientSetDeviceTypeResponse, deviceCommand, 1000);
        }

        public void DisconnectDevice()
        {
            // Closes and then disposes the communicator this service holds. Later Send calls reuse
            // that same disposed communicator.
            FentetroCommunicator.Close();
            FentetroCommunicator.Dispose();
        }

        public bool SendServerWriteFixedAsset(int hitTimeout)
        {
            // The int is narrowed to short with an unchecked cast, so out-of-range values wrap.
            // For example, 40000 becomes 40000 - 65536 = -25536.
            var deviceCommand = new ServerWriteFixedAsset(FentetroCommunicator, (short)hitTimeout);
            return DidMessageSend<ClientFixedAssetResponse>(OnClientFixedAssetResponse, deviceCommand);
        }

        public bool SendServerWrite785NanoMeterLane(LaserLaneType type)
        {
            var deviceCommand = new ServerWrite785NanoMeterLane(FentetroCommunicator, type);
            // Refreshes the reply cached by SendServerLaserLaneRequest.
            return DidMessageSend<ClientLaserLaneResponse>(OnClientLaserLaneResponse, deviceCommand);
        }

        public bool SendServerWrite785NanoMeterLaneTiming(int laneNumber, int laneTimingMs)
        {
            var deviceCommand = new ServerWrite785NanoMeterLaneTiming(FentetroCommunicator, laneNumber, laneTimingMs);
            // Refreshes the reply cached by SendServerLaserLaneTimingRequest.
            return DidMessageSend<ClientLaserLaneTimingResponse>(OnClientLaserLaneTimingResponse, deviceCommand);
        }

        public ClientLaserSetResponse SendServerWriteLaserSet(IrLaserModuleMode? mode)
        {
            // The nullable mode is passed through unchanged, including null.
            var deviceCommand = new ServerWriteLaserSet(FentetroCommunicator, mode);
            if(!DidMessageSend<ClientLaserSetResponse>(OnClientLaserSetResponse, deviceCommand))
            {
                return null;
            }
            return _clientLaserSetResponse;
        }

        public ClientLaserDataResponse SendServerRequestLaserData()
        {
            var deviceCommand = new ServerRequestLaserData(FentetroCommunicator);
            // Uses the default 3 s timeout and returns the cached laser data reply.
            if(!DidMessageSend<ClientLaserDataResponse>(OnClientLaserDataResponse, deviceCommand))
            {
                return null;
            }
            return _clientLaserDataResponse;
        }

        public ClientSmartDeviceDisplaySettingResponse SendServerGetDisplaySetting(SmartDeviceDisplaySettingType type)
        {
            var deviceCommand = new ServerGetDisplaySetting(FentetroCommunicator, type);
            // Read and write display settings use separate reply types and fields, each with a 2 s
            // timeout.
            if(!DidMessageSend<ClientSmartDeviceDisplaySettingResponse>(OnClientSmartDeviceDisplaySettingResponse, deviceCommand, 2000))
            {
                return null;
            }
            return _clientSmartDeviceDisplaySettingResponse;
        }

        public ClientSmartDeviceWriteSettingResponse SendServerWriteDisplaySetting(SmartDeviceDisplaySettingType type, bool enabled)
        {
            var deviceCommand = new ServerWriteDisplaySetting(FentetroCommunicator, type, enabled);
            if(!DidMessageSend<ClientSmartDeviceWriteSettingResponse>(OnClientSmartDeviceWriteSettingResponse, deviceCommand, 2000))
            {
                return null;
            }
            return _clientSmartDeviceWriteSettingResponse;
        }

        public ClientTriggerSettingResponse SendServerGetTriggerSetting(TriggerType type)
        {
            var deviceCommand = new ServerGetTriggerSetting(FentetroCommunicator, type);
            // OnClientTriggerSettingResponse has two overloads. The type argument
            // ClientTriggerSettingResponse makes C# pick the one that fills
            // _clientHalfTriggerSettingResponse.
            if(!DidMessageSend<ClientTriggerSettingResponse>(OnClientTriggerSettingResponse, deviceCommand, 2000))
            {
                return null;
            }
            return _clientHalfTriggerSettingResponse;
        }

        public ClientTriggerWriteSettingResponse SendServerWriteTriggerSetting(TriggerType type, TriggerEffectMode mode)
        {
            var deviceCommand = new ServerWriteTriggerSetting(FentetroCommunicator, type, mode);
            // Same method group name as the read. Here the ClientTriggerWriteSettingResponse type
            // argument selects the overload that fills _clientHalfTriggerWriteSettingResponse.
            if(!DidMessageSend<ClientTriggerWriteSettingResponse>(OnClientTriggerSettingResponse, deviceCommand, 2000))
            {
                return null;
            }
            return _clientHalfTriggerWriteSettingResponse;
        }

        public void ToggleDataTerminalReady()
        {
            // Only acts when the communicator is an ISerialPortCommunicator. For other
            // communicators it returns at once without waiting.
            if (!(FentetroCommunicator is ISerialPortCommunicator comm)) return;
            // Holds DTR high for 3 s and then low for 3 s, so a call blocks the caller for about 6
            // s.
            comm.SetDTR(true);
            System.Threading.Thread.Sleep(3000);
            comm.SetDTR(false);
            System.Threading.Thread.Sleep(3000);
        }

        #region Test Framework Delegates

        /// <summary>
        /// Shared by every request and handler. Being auto-reset, each Set releases one WaitOne and
        /// clears itself, so every successful wait consumes exactly one signal.
        /// </summary>
        private readonly AutoResetEvent _autoResetEvent = new AutoResetEvent(false);

        /// <summary>
        /// Sends one device command and reports whether a matching reply arrived within the
        /// timeout, 3000 ms unless the caller gives another. The handler does the actual work of
        /// caching the reply and calling Set. This method only attaches the handler, sends, waits
        /// and detaches.
        /// </summary>
        private bool DidMessageSend<TEventArgs>(Action<TEventArgs> action, DeviceCommand deviceCommand, int millisecondsTimeout = 3000) where TEventArgs : class
        {
            // Subscribing before the send is queued means a reply that comes back quickly still
            // finds its handler attached.
            _eventHub.Subscribe(action);

            // Puts this service's factory back on the communicator before every send, so a factory
            // installed elsewhere is not left in effect for this exchange.
            FentetroCommunicator.ChangeMessageFactory(_serialMessageFactory);

            // With a CCM factory the command goes out through ClearBufferAndSendCommand. With any
            // other factory the command's own Send is used.
            if (_serialMessageFactory is CcmMessageFactory)
            {
                ThreadPool.QueueUserWorkItem(x => ((CcmMessageFactory)_serialMessageFactory).ClearBufferAndSendCommand(deviceCommand));
            }
            else
            {
                // Sending on a thread-pool thread leaves the calling thread free to block in
                // WaitOne straight away.
                ThreadPool.QueueUserWorkItem(x => deviceCommand.Send());
            }
            // Returns true when a handler calls Set before the timeout, and false when the time
            // runs out.
            var result = _autoResetEvent.WaitOne(millisecondsTimeout);
            // Runs on both the success and the timeout path, so the handler never outlives the
            // call.
            _eventHub.Unsubscribe(action);
            return result;
        }

        /// <summary>
        /// Overload for ZigbeeAtCommand. It leaves the communicator's message factory alone and
        /// defaults to a 1000 ms timeout.
        /// </summary>
        private bool DidMessageSend<TEventArgs>(Action<TEventArgs> action, ZigbeeAtCommand deviceCommand, int millisecondsTimeout = 1000) where TEventArgs : class
        {
            _eventHub.Subscribe(action);
            // Sends directly through the command, with no CCM buffer clearing.
            ThreadPool.QueueUserWorkItem(x => deviceCommand.Send());
            var result = _autoResetEvent.WaitOne(millisecondsTimeout);
            _eventHub.Unsubscribe(action);
            return result;
        }

        /// <summary>
        /// Every handler follows this pattern: ignore replies from other ports, optionally cache
        /// the reply, then Set. A reply for another port is dropped without signalling, so the
        /// waiting call keeps waiting until its own reply or the timeout.
        /// </summary>
        private void OnClientAcknowledgeArmingMilliseconds(ClientAcknowledgeArmingMilliseconds obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientAcknowledgeArmingMilliseconds = obj;
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Shared by erase, force bootloader, start application, unlock and page update. It only
        /// signals, because those calls report success alone.
        /// </summary>
        private void OnClientAcknowledgeBootloaderCommand(ClientAcknowledgeBootloaderCommand obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Shared by entering settings, leaving settings and writing the Zigbee channel, and it
        /// caches nothing.
        /// </summary>
        private void OnClientAcknowledgeCommandModuleSettings(ClientAcknowledgeCommandModuleSettings obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;
            _autoResetEvent.Set();
        }

        private void OnClientAcknowledgeCommandModuleZigbeeChannel(ClientAcknowledgeCommandModuleZigbeeChannel obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientAcknowledgeCommandModuleZigbeeChannel = obj;
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Shared by SendServerEraseDeviceSettingCommand and SendServerReset.
        /// </summary>
        private void OnClientAcknowledgeConsoleDeviceApplicationRestartComplete(ClientAcknowledgeConsoleDeviceRestartComplete obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;
            _autoResetEvent.Set();
        }

        private void OnClientAcknowledgeConsoleDeviceZigbeeChannel(ClientAcknowledgeConsoleDeviceZigbeeChannel obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientAcknowledgeConsoleDeviceZigbeeChannel = obj;
            _autoResetEvent.Set();
        }

        private void OnClientAcknowledgeDetonationFrequencyMilliseconds(ClientAcknowledgeDetonationFrequencyMilliseconds obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientAcknowledgeDetonationFrequencyMilliseconds = obj;
            _autoResetEvent.Set();
        }

        private void OnClientAcknowledgeDetonationMilliseconds(ClientAcknowledgeDetonationMilliseconds obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientAcknowledgeDetonationMilliseconds = obj;
            _autoResetEvent.Set();
        }

        private void OnClientAcknowledgeForceDeviceBootloader(ClientAcknowledgeForceDeviceBootloader obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;
            _autoResetEvent.Set();
        }

        private void OnClientAcknowledgeIrLedOutput(ClientAcknowledgeIrLedOutput obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientAcknowledgeIrLedOutput = obj;
            _autoResetEvent.Set();
        }

        private void OnClientAcknowledgeRecoveryMilliseconds(ClientAcknowledgeRecoveryMilliseconds obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientAcknowledgeRecoveryMilliseconds = obj;
            _autoResetEvent.Set();
        }

        private void OnClientAcknowledgeRedGreenBlue(ClientAcknowledgeRedGreenBlue obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientAcknowledgeRedGreenBlue = obj;
            _autoResetEvent.Set();
        }

        private void OnClientAcknowledgeSettingUsbOperation(ClientAcknowledgeSettingUsbOperation obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientAcknowledgeSettingUsbOperation = obj;
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Shared by the bootloader and console version requests, so the field holds whichever
        /// version arrived last.
        /// </summary>
        private void OnClientAcknowledgeSoftwareVersion(ClientAcknowledgeSoftwareVersion obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientAcknowledgeSoftwareVersion = obj;
            _autoResetEvent.Set();
        }

        private void OnClientIrModeResponse(ClientIrModeResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientIrModeResponse = obj;
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Calls this class's IsPortMatch, which gives the same answer as the direct communicator
        /// call used elsewhere.
        /// </summary>
        private void OnClientInfoResponse(ClientInfoResponse obj)
        {
            if (!IsPortMatch(obj.ComPort)) return;

            _clientInfoResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientLaserLaneResponse(ClientLaserLaneResponse obj)
        {
            if (!IsPortMatch(obj.ComPort)) return;

            _clientLaserLaneResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientLaserLaneTimingResponse(ClientLaserLaneTimingResponse obj)
        {
            if (!IsPortMatch(obj.ComPort)) return;

            _clientLaserLaneTimingResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientLaserSetResponse(ClientLaserSetResponse obj)
        {
            if (!IsPortMatch(obj.ComPort)) return;

            _clientLaserSetResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientLaserDataResponse(ClientLaserDataResponse obj)
        {
            if (!IsPortMatch(obj.ComPort)) return;

            _clientLaserDataResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientLocalIdResponse(ClientLocalIdResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientLocalIdResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientSmartDeviceDisplaySettingResponse(ClientSmartDeviceDisplaySettingResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientSmartDeviceDisplaySettingResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientSmartDeviceWriteSettingResponse(ClientSmartDeviceWriteSettingResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientSmartDeviceWriteSettingResponse = obj;
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Signals only. No field is kept for magazine debugging replies.
        /// </summary>
        private void OnClientMagazineDebuggingResponse(ClientMagazineDebuggingResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _autoResetEvent.Set();
        }

        private void OnClientMagazineIgnoreResponse(ClientMagazineIgnoreResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientMagazineIgnoreResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientNameResponse(ClientNameResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;
            _clientNameResponse = obj;
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Overload for read replies. The next method has the same name but takes write replies.
        /// </summary>
        private void OnClientTriggerSettingResponse(ClientTriggerSettingResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientHalfTriggerSettingResponse = obj;
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Overload for write replies. DidMessageSend's type argument decides which overload is
        /// subscribed.
        /// </summary>
        private void OnClientTriggerSettingResponse(ClientTriggerWriteSettingResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientHalfTriggerWriteSettingResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientMagazineCapacityResponse(ClientMagazineCapacityResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientMagazineCapacityResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientMagazineSizeResponse(ClientMagazineSizeResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientMagazineSizeResponse = obj;
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Caching handler for alarm reads. OnClientWriteAmmoAlarmResponse takes the same reply
        /// type but only signals.
        /// </summary>
        private void OnClientRequestAlarmAmmoResponse(ClientAlarmAmmoResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientRequestAlarmAmmoResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientRequestCo2CapacityResponse(ClientRequestCO2CapacityResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientRequestCo2CapacityResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientRequestUsbOperationResponse(ClientRequestUsbOperationResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientRequestUsbOperationResponse = obj;
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Signals on the device's restart request, which is how the USB operation and console
        /// Zigbee channel writes are confirmed.
        /// </summary>
        private void OnClientRequestConsoleDeviceApplicationRestart(ClientRequestConsoleDeviceApplicationRestart obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;
            _autoResetEvent.Set();
        }

        private void OnClientRequestDeviceSubTypeResponse(ClientRequestDeviceSubTypeResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;
            _clientRequestDeviceSubTypeResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientRequestPulseLengthResponse(ClientRequestPulseLengthResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;
            _clientRequestPulseLengthResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientSlamFireResponse(ClientSlamFireResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientSlamFireResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientStatusResponse(ClientStatusResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientStatusResponse = obj;
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Used by SendServerAmmoAlarm. It signals without replacing the cached alarm read.
        /// </summary>
        private void OnClientWriteAmmoAlarmResponse(ClientAlarmAmmoResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;
            _autoResetEvent.Set();
        }

        private void OnClientWriteCo2CapacityResponse(ClientWriteCO2CapacityResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;
            _autoResetEvent.Set();
        }

        private void OnClientWriteDeviceSubTypeResponse(ClientWriteDeviceSubTypeResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;
            _autoResetEvent.Set();
        }

        private void OnClientWriteHeroBlastIrModeResponse(ClientWriteHeroBlastIrModeResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;
            _autoResetEvent.Set();
        }

        private void OnClientWritePulseLengthResponse(ClientWritePulseLengthResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;
            _autoResetEvent.Set();
        }

        private void OnClientZigbeeAddressResponse(ClientZigbeeAddressResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientZigbeeAddressResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientZigbeeVersionResponse(ClientZigbeeVersionResponse obj)
        {
            if (!FentetroCommunicator.IsPortMatch(obj.ComPort)) return;

            _clientZigbeeVersionResponse = obj;
            _autoResetEvent.Set();
        }

        /// <summary>
        /// CCM replies carry PortName instead of ComPort. The check is a plain string comparison,
        /// which is case-sensitive and exact, unlike the IsPortMatch test used by the other
        /// handlers.
        /// </summary>
        private void OnClientCcmZigbeeChannel(ClientCcmZigbeeChannel obj)
        {
            if (FentetroCommunicator.ComPort != obj.PortName) return;

            _clientCcmZigbeeChannel = obj;
            _autoResetEvent.Set();
        }

        private void OnClientCcmRadioRetry(ClientCcmRadioRetry obj)
        {
            if (FentetroCommunicator.ComPort != obj.PortName) return;

            _clientCcmRadioRetry = obj;
            _autoResetEvent.Set();
        }

        private void OnClientCcmMyAddress(ClientCcmMyAddress obj)
        {
            if (FentetroCommunicator.ComPort != obj.PortName) return;

            _clientCcmMyAddress = obj;
            _autoResetEvent.Set();
        }

        private void OnClientCcmCommitSettings(ClientCcmCommitSettings obj)
        {
            // Signals only, because the commit call reports success alone.
            if (FentetroCommunicator.ComPort != obj.PortName) return;

            _autoResetEvent.Set();
        }

        private void OnClientCcmVersion(ClientCcmVersion obj)
        {
            if (FentetroCommunicator.ComPort != obj.PortName) return;

            _clientCcmVersion = obj;
            _autoResetEvent.Set();
        }

        private void OnClientCcmZigbeeAddress(ClientCcmZigbeeAddress obj)
        {
            // Fills the field that SendServerCcmZigbeeAddress inspects after each of its two
            // requests.
            if (FentetroCommunicator.ComPort != obj.PortName) return;

            _clientCcmZigbeeAddress = obj;
            _autoResetEvent.Set();
        }

        private void OnClientFixedAssetResponse(ClientFixedAssetResponse obj)
        {
            // Compares ComPort directly as a string instead of calling IsPortMatch.
            if (FentetroCommunicator.ComPort != obj.ComPort) return;

            _clientFixedAssetResponse = obj;
            _autoResetEvent.Set();
        }

        private void OnClientSetDeviceTypeResponse(ClientAcknowledgeDeviceTypeSet obj)
        {
            // Signals only, with a direct string comparison of the port, as in the fixed asset
            // handler above.
            if (FentetroCommunicator.ComPort != obj.ComPort) return;

            _autoResetEvent.Set();
        }

        #endregion Test Framework Delegates
    }
}
