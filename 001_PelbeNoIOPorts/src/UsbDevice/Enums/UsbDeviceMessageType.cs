namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    /// <summary>
    /// Type of USB device message.
    /// </summary>
    public enum UsbDeviceMessageType : int
    {
        /// <summary>
        /// Negative acknowledgement from the device.
        /// </summary>
        ClientNegativeAcknowledge = 0,

        /// <summary>
        /// Acknowledges Command Module Settings Enter.
        /// </summary>
        ClientAcknowledgeCommandModuleSettings,

        /// <summary>
        /// Acknowledges bootloader version.
        /// </summary>
        ClientAcknowledgeBootloaderVersion,

        /// <summary>
        /// Acknowledges Device Software version.
        /// </summary>
        ClientAcknowledgeDeviceSoftwareVersion,

        /// <summary>
        /// Acknowledges bootloader command.
        /// </summary>
        ClientAcknowledgeBootloaderCommand,

        /// <summary>
        /// Acknowledges Command Module Zigbee channel.
        /// </summary>
        ClientAcknowledgeCommandModuleZigbeeChannel,

        /// <summary>
        /// Acknowledges console device Zigbee channel.
        /// </summary>
        ClientAcknowledgeConsoleDeviceZigbeeChannel,

        /// <summary>
        /// Tells server that device is ready for restart.
        /// </summary>
        ClientRequestConsoleDeviceApplicationRestart,

        /// <summary>
        /// Tells server that Device has Restarted.
        /// </summary>
        ClientAcknowledgeConsoleDeviceApplicationRestartComplete,

        /// <summary>
        /// Return Zigbee module version.
        /// </summary>
        ClientZigbeeVersionResponse,

        /// <summary>
        /// Confirms the device is in Zigbee Bootloader Mode.
        /// </summary>
        ClientZigbeeBootloaderAcknowledge,

        /// <summary>
        /// Acknowledges device sub type.
        /// </summary>
        ClientAcknowledgeSubType,

        /// <summary>
        /// Responds to for sub type request.
        /// </summary>
        ClientSubTypeResponse,

        /// <summary>
        /// Responds to client zigbee address.
        /// </summary>
        ClientZigbeeAddressResponse,

        /// <summary>
        /// Acknowledges console device capacity.
        /// </summary>
        ClientAcknowledgeCO2Capacity,

        /// <summary>
        /// Responds to client device capacity.
        /// </summary>
        ClientCO2CapacityResponse,

        /// <summary>
        /// Signals server msg when magazine was inserted.
        /// </summary>
        ClientMagazineInserted,

        /// <summary>
        /// Signals server msg when magazine was removed.
        /// </summary>
        ClientMagazineRemoved,

        /// <summary>
        /// Responds to client ESN request.
        /// </summary>
        ClientSrrfEsnResponse,

        /// <summary>
        /// Retrieves client generic srrf response.
        /// </summary>
        ClientSrrfAcknowledge,

        /// <summary>
        /// Response for erase spifi request.
        /// </summary>
        ClientHeroBlastEraseSpifiResponse,

        /// <summary>
        /// Response for spifi write.
        /// </summary>
        ClientHeroBlastSpifiWriteResponse,

        /// <summary>
        /// Response for verification spifi.
        /// </summary>
        ClientHeroBlastVerifySpifiResponse,

        /// <summary>
        /// Response for verification spifi.
        /// </summary>
        ClientHeroBlastChangeMemoryModeResponse,

        /// <summary>
        /// Response to writing Nuvoton.
        /// </summary>
        ClientHeroBlastWriteNuvotonResponse,

        /// <summary>
        /// Response to erasing Nuvoton.
        /// </summary>
        ClientHeroBlastEraseNuvotonResponse,

        /// <summary>
        /// Response to erasing an Hero blast application sector.
        /// </summary>
        ClientHeroBlastApplicationEraseSectorResponse,

        /// <summary>
        /// Response to writing to Hero Blast com.
        /// </summary>
        ClientHeroBlastApplicationWriteResponse,

        /// <summary>
        /// Response for the verification of Hero Blast application.
        /// </summary>
        ClientHeroBlastApplicationVerifyResponse,

        /// <summary>
        /// Response for the starting of Hero Blast application.
        /// </summary>
        ClientHeroBlastApplicationStartResponse,

        /// <summary>
        /// Response to opening communication with Hero Blast.
        /// </summary>
        ClientHeroBlastCommunicationOpenResponse,

        /// <summary>
        /// Response to starting Hero Blast bootloader.
        /// </summary>
        ClientHeroBlastBootloaderStartResponse,

        /// <summary>
        /// Responds to client info.
        /// </summary>
        ClientInfoResponse,

        /// <summary>
        /// Response for Hero Blast entering binary mode.
        /// </summary>
        ClientHeroBlastEnterBinaryModeResponse,

        /// <summary>
        /// Response for Hero Blast exiting binary mode.
        /// </summary>
        ClientHeroBlastExitBinaryModeResponse,

        /// <summary>
        /// Response from server to client when it is writing audio data in binary format.
        /// </summary>
        ClientHeroBlastBinaryWriteAudioDataResponse,

        /// <summary>
        /// Response from server to client when it is writing graphic data in binary format.
        /// </summary>
        ClientHeroBlastBinaryWriteGraphicDataResponse,

        /// <summary>
        /// Response for Hero Blast printing to a screen.
        /// </summary>
        ClientHeroBlastPrintToScreenResponse,

        /// <summary>
        /// Response for Client Acknowledge Setting from server to client.
        /// </summary>
        ClientAcknowledgeSettingUsbOperation,

        /// <summary>
        /// Response for Client Status from server to client.
        /// </summary>
        ClientStatusResponse,

        /// <summary>
        /// Magazine is being installed or removed.
        /// </summary>
        ClientMagazineDebugging,

        /// <summary>
        /// The infrared pistol is reset. This Responds for new Ir Pistol Protocol.
        /// </summary>
        ClientResetIrPistolResponse,

        /// <summary>
        /// Reported HeroBlast Gun Output Mode.
        /// </summary>
        ClientHeroBlastIrModeResponse,

        /// <summary>
        /// Responds to write Ir mode request.
        /// </summary>
        ClientWriteHeroBlastIrModeResponse,

        /// <summary>
        /// Response for Client Force Device Bootloader.
        /// </summary>
        ClientAcknowledgeForceDeviceBootloader,

        /// <summary>
        /// Response for Client Acknowledge Communication Processor Bootloader.
        /// </summary>
        ClientAcknowledgeCommunicationProcessorBootloader,

        /// <summary>
        /// Response for Client Request Pulse length.
        /// </summary>
        ClientRequestPulseLengthResponse,

        /// <summary>
        /// Response for Client to write pulse length.
        /// </summary>
        ClientWritePulseLengthResponse,

        /// <summary>
        /// Response for Client infrared id.
        /// </summary>
        ClientInfraredIdResponse,

        /// <summary>
        /// Response for Client for local id.
        /// </summary>
        ClientLocalIdResponse,

        /// <summary>
        /// Response twoard Ammo Alarm.
        /// </summary>
        ClientAmmoAlarmResposne,

        /// <summary>
        /// Response to arming milliseconds.
        /// </summary>
        ClientAcknowledgeArmingMilliseconds,

        /// <summary>
        /// Response to detonation milliseconds.
        /// </summary>
        ClientAcknowledgeDetonationMilliseconds,

        /// <summary>
        /// Response to detonation frequency milliseconds.
        /// </summary>
        ClientAcknowledgeDetonationFrequencyMilliseconds,

        /// <summary>
        /// Response to ir led output.
        /// </summary>
        ClientAcknowledgeIrLedOutput,

        /// <summary>
        /// Response to red green blue.
        /// </summary>
        ClientAcknowledgeRedGreenBlue,

        /// <summary>
        /// Response to recovery milliseconds.
        /// </summary>
        ClientAcknowledgeRecoveryMilliseconds,

        /// <summary>
        /// Response to magazine size.
        /// </summary>
        ClientMagazineSizeResponse,

        /// <summary>
        /// Response to requesting the Ir smg's application.
        /// </summary>
        ClientIrSmgApplicationStartResponse,

        /// <summary>
        /// Response to requesting erase spifi sector.
        /// </summary>
        ClientEraseSpifiSectorResponse,

        /// <summary>
        /// Response to requesting zigbee api channel.
        /// </summary>
        ClientZigbeeApiChannelResponse,

        /// <summary>
        /// Response to writing zigbee api channel.
        /// </summary>
        ClientWriteZigbeeApiChannelResponse,

        /// <summary>
        /// Response from requesting 785 laser lane.
        /// </summary>
        ClientLaserLaneResponse,

        /// <summary>
        /// Response from requesting 785 laser lane timing.
        /// </summary>
        ClientLaserLaneTimingResponse,

        /// <summary>
        /// Response to magazine ignore.
        /// </summary>
        ClientMagazineIgnoreResponse,

        /// <summary>
        /// Response from requesting or writing name.
        /// </summary>
        ClientNameResponse,

        /// <summary>
        /// Response to the command to put the core graphics into console mode.
        /// </summary>
        ClientCoreGraphicsConsoleResponse,

        /// <summary>
        /// Response from the command to tell the core graphics to enter the bootloader.
        /// </summary>
        ClientCoreGraphicsBootloaderStartResponse,

        /// <summary>
        /// Response from a device about settings states.
        /// </summary>
        ClientSmartDeviceDisplaySettingResponse,

        /// <summary>
        /// Response from a device about its trigger settings state.
        /// </summary>
        ClientHalfTriggerSettingResponse,

        /// <summary>
        /// Response for a request or write Slam Fire.
        /// </summary>
        ClientSlamFireResponse,

        /// <summary>
        /// Response for magazine capacity.
        /// </summary>
        ClientMagazineCapacityResponse,

        /// <summary>
        /// Response to setting laser set.
        /// </summary>
        ClientLaserSetResponse,

        /// <summary>
        /// Response to getting laser data.
        /// </summary>
        ClientLaserDataResponse,

        /// <summary>
        /// Response for usb operation status.
        /// </summary>
        ClientUsbOperationResponse,

        /// <summary>
        /// Response for requesting or writing fixed asset.
        /// </summary>
        ClientFixedAssetResponse,

        /// <summary>
        /// Response for setting device type.
        /// </summary>
        ClientAcknowledgeDeviceTypeSet,

        /// <summary>
        /// Response for device type message.
        /// </summary>
        ClientCoreDeviceTypeMessage,

        /// <summary>
        /// Response from the main application to a bootloader only command.
        /// </summary>
        BinaryResponse = 0x80
    }
}
