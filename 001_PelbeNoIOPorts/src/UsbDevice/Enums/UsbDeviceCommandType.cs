namespace PelbeNo.IO.Ports.UsbDevice.Enums
{
    /// <summary>
    /// Type of USB Device command.
    /// </summary>
    public enum UsbDeviceCommandType : byte
    {
        /// <summary>
        /// Requests Command Module Settings Enter.
        /// </summary>
        ServerEnterCommandModuleSettings = 0x00,

        /// <summary>
        /// Requests Command Module Settings Exit.
        /// </summary>
        ServerExitCommandModuleSettings = 0x01,

        /// <summary>
        /// Requests Device Firmware Version.
        /// </summary>
        ServerRequestConsoleVersion = 0x02,

        /// <summary>
        /// Requests for Non Console Device Firmware Version.
        /// </summary>
        ServerRequestNonConsoleVersion = 0x03,

        /// <summary>
        /// Requests device Firmware Bootloader.
        /// </summary>
        ServerConfirmBootloader = 0x04,

        /// <summary>
        /// Requests Bootloader version.
        /// </summary>
        ServerRequestBootloaderVersion = 0x05,

        /// <summary>
        /// Requests device firmware update.
        /// </summary>
        ServerUpdateDevice = 0x06,

        /// <summary>
        /// Requests a reset.
        /// </summary>
        ServerStartDeviceApplication = 0x07,

        /// <summary>
        /// Requests Firmware Bootloader Mode.
        /// </summary>
        ServerForceDeviceBootloader = 0x08,

        /// <summary>
        /// Requests Unlock Bootloader.
        /// </summary>
        ServerUnlockBootloader = 0x09,

        /// <summary>
        /// Requests Zigbee channel Number for the Command Module.
        /// </summary>
        ServerRequestCommandModuleZigbeeChannel = 0x0A,

        /// <summary>
        /// Requests device to reset Zigbee with new settings.
        /// </summary>
        ServerWriteZigbeeATCommand = 0x0B,

        /// <summary>
        /// Requests Zigbee channel Number for the Console Device.
        /// </summary>
        ServerRequestConsoleDeviceZigbeeChannel = 0x0C,

        /// <summary>
        /// Writes Zigbee channel Number for the Console Device.
        /// </summary>
        ServerWriteConsoleDeviceZigbeeChannel = 0x0D,

        /// <summary>
        /// Requests device to restart applications.
        /// </summary>
        ServerRestartConsoleDevice = 0x0E,

        /// <summary>
        /// Requests Zigbee Version.
        /// </summary>
        ServerRequestZigbeeVersion = 0x0F,

        /// <summary>
        /// Requests Zigbee bootloader mode.
        /// </summary>
        ServerEnterZigbeeBootloader = 0x10,

        /// <summary>
        /// Requests acknowledgment of being in Zigbee bootloader mode.
        /// </summary>
        ServerVerifyZigbeeBootloader = 0x11,

        /// <summary>
        /// Writes Zigbee firmware block to device.
        /// </summary>
        ServerWriteZigbeeFirmwareBlock = 0x12,

        /// <summary>
        /// Requests sub type from device.
        /// </summary>
        ServerRequestConsoleDeviceSubType = 0x13,

        /// <summary>
        /// Writes console device sub type with specified value.
        /// </summary>
        ServerWriteConsoleDeviceSubType = 0x14,

        /// <summary>
        /// Requests device Zigbee address.
        /// </summary>
        ServerRequestZigbeeAddress = 0x15,

        /// <summary>
        /// Requests console device CO2 capacity.
        /// </summary>
        ServerRequestConsoleCO2Capacity = 0x16,

        /// <summary>
        /// Writes console device CO2 capacity.
        /// </summary>
        ServerWriteConsoleCO2Capacity = 0x17,

        /// <summary>
        /// Requests a reset device.
        /// </summary>
        ServerReset = 0x18,

        /// <summary>
        /// Request to set or get USB operation.
        /// </summary>
        ServerSetUsbOperation = 0x19,

        /// <summary>
        /// Requests a HeroBlast ESN #.
        /// </summary>
        ServerReadESN = 0x1A,

        /// <summary>
        /// Requests ESN quit.
        /// </summary>
        ServerApiQuit = 0x1B,

        /// <summary>
        /// Requests adding serial number.
        /// </summary>
        ServerApiAddSerialNumber = 0x1C,

        /// <summary>
        /// Request unsynced.
        /// </summary>
        ServerApiUnsyncRequest = 0x1D,

        /// <summary>
        /// Erases the EE.
        /// </summary>
        ServerEraseEE = 0x1E,

        /// <summary>
        /// Server writes to Hero Blast SPIFI.
        /// </summary>
        ServerHeroBlastWriteSpifi = 0x1F,

        /// <summary>
        /// Server changes memory mode.
        /// </summary>
        ServerHeroBlastChangeMemoryMode = 0x20,

        /// <summary>
        /// Server erases spifi.
        /// </summary>
        ServerHeroBlastEraseSpifi = 0x21,

        /// <summary>
        /// Server verifies spifi.
        /// </summary>
        ServerHeroBlastVerifySpifi = 0x22,

        /// <summary>
        /// Server erases Nuvoton.
        /// </summary>
        ServerHeroBlastEraseNuvoton = 0x23,

        /// <summary>
        /// Server writes to Nuvoton.
        /// </summary>
        ServerHeroBlastWriteNuvoton = 0x24,

        /// <summary>
        /// Erases Hero Blast com sector.
        /// </summary>
        ServerHeroBlastComEraseSector = 0x25,

        /// <summary>
        /// Writes Hero Blast com.
        /// </summary>
        ServerHeroBlastComWrite = 0x26,

        /// <summary>
        /// Verifies Hero blast application.
        /// </summary>
        ServerHeroBlastApplicationVerify = 0x27,

        /// <summary>
        /// Starts the Hero Blast application.
        /// </summary>
        ServerHeroBlastApplicationStart = 0x28,

        /// <summary>
        /// Sends this command to interface.
        /// </summary>
        ServerInterfaceCommand = 0x1E,

        /// <summary>
        /// Sent by the BLP whenever a file transfer IN for a specific command is completed, then the FTP shall decide if it needs to start a command or send another information message.
        ///  The information message shall contain which file transfer was completed (section Information Message) and the state of that file transfer (section Information Message State Definition).
        /// </summary>
        FileTransferInfoResponse = 0x1F,

        /// <summary>
        /// From the FTP to the BLP to tell the BLP that a new file transfer is about to start. MessageBuffer Data contain the command.
        /// </summary>
        ServerFileTransferInitiate = 0x20,

        /// <summary>
        /// From the FTP to the BLP to inform that a new file to be transferred is coming. MessageBuffer Data contain the file identification.
        /// </summary>
        ServerFileTransferMessage = 0x21,

        /// <summary>
        /// From the FTP to the BLP to inform that a file transfer was aborted and to get information about challenged messages. MessageBuffer Data contain the file identification.
        /// </summary>
        ServerFileTransferMissed = 0x22,

        /// <summary>
        /// From the FTP to the BLP to ask a file hash. MessageBuffer Data contain the file identification.
        /// </summary>
        ServerFileTransferRequestHash = 0x23,

        /// <summary>
        /// From the FTP to the BLP to inform that a new file to be transferred is coming. MessageBuffer Data contain the file identification.
        /// </summary>
        ServerFileTransferHashResponse = 0x24,

        /// <summary>
        /// From the FTP to the BLP to ask to write a file in flash. MessageBuffer Data contain the file identification.
        /// </summary>
        ServerFileTransferWriteRequest = 0x25,

        /// <summary>
        /// Sent by the BLP to the FTP to transfer the file transfer status or for the FTP to start a write command.
        /// </summary>
        ServerFileTransferWriteStatus = 0x26,

        /// <summary>
        /// Sent by the FTP to the BLP to tell that the file transfer process is over.
        /// </summary>
        ServerFileTransferExitBinaryMode = 0x27,

        /// <summary>
        /// Resets a HeroBlast.
        /// </summary>
        ServerHeroBlastReset = 0x29,

        /// <summary>
        /// Opens Hero Blast communication.
        /// </summary>
        ServerHeroBlastCommunicationOpen = 0x2A,

        /// <summary>
        /// Holds communication with Hero Blast.
        /// </summary>
        ServerHeroBlastCommunicationHold = 0x2B,

        /// <summary>
        /// Returns Hero Blast communication.
        /// </summary>
        ServerHeroBlastCommunicationReturn = 0x2C,

        /// <summary>
        /// Clears Hero blast line.
        /// </summary>
        ServerClearLine = 0x2D,

        /// <summary>
        /// Requests info from Hero Blast.
        /// </summary>
        ServerInfo = 0x2E,

        /// <summary>
        /// Requests Hero Blast enter binary mode.
        /// </summary>
        ServerHeroBlastEnterBinaryMode = 0x2F,

        /// <summary>
        /// Writes data to Hero Blast binary mode.
        /// </summary>
        BinaryCommand = 0x30,

        /// <summary>
        /// Prints something to the screen of Hero Blast.
        /// </summary>
        ServerHeroBlastPrintToScreen = 0x31,

        /// <summary>
        /// Starts calibration on Hero Blast.
        /// </summary>
        ServerHeroBlastStartCalibration = 0x32,

        /// <summary>
        /// Toggles Hero Blast usb operation.
        /// </summary>
        ServerHeroBlastUsbOperationToggle = 0x33,

        /// <summary>
        /// Gets defined settings from device.
        /// </summary>
        ServerGetSettings = 0x34,

        /// <summary>
        /// Gets status from device.
        /// </summary>
        ServerGetStatus = 0x35,

        /// <summary>
        /// Gets Hero Blast ir mode.
        /// </summary>
        ServerHeroBlastIrMode = 0x36,

        /// <summary>
        /// Writes Hero Blast ir mode.
        /// </summary>
        ServerWriteHeroBlastIrModeRequest = 0x37,

        /// <summary>
        /// Forces Hero Blast communication processor bootloader.
        /// </summary>
        ServerForceCommunicationProcessorBootloader = 0x38,

        /// <summary>
        /// Erases Hero Blast communication processor.
        /// </summary>
        ServerEraseCommunicationProcessor = 0x39,

        /// <summary>
        /// Writes pulse length.
        /// </summary>
        ServerWritePulseLength = 0x3A,

        /// <summary>
        /// Gets pulse length from device.
        /// </summary>
        ServerRequestPulseLength = 0x3B,

        /// <summary>
        /// Sets the infrared identifier on the device.
        /// </summary>
        ServerSetInfraredId = 0x3C,

        /// <summary>
        /// Gets the infrared identifier from the device.
        /// </summary>
        ServerGetInfraredId = 0x3D,

        /// <summary>
        /// Sets the local identifier on the device.
        /// </summary>
        ServerSetLocalId = 0x46,

        /// <summary>
        /// Gets the local identifier from the device.
        /// </summary>
        ServerGetLocalId = 0x47,

        /// <summary>
        /// Writes alarm ammo.
        /// </summary>
        ServerWriteAlarmAmmo = 0x48,

        /// <summary>
        /// Gets alarm ammo.
        /// </summary>
        ServerRequestAlarmAmmo = 0x49,

        /// <summary>
        /// Gets arming milliseconds.
        /// </summary>
        ServerRequestArmingMilliseconds = 0x4A,

        /// <summary>
        /// Gets detonation frequency milliseconds.
        /// </summary>
        ServerRequestDetonationFrequencyMilliseconds = 0x4B,

        /// <summary>
        /// Gets detonation milliseconds.
        /// </summary>
        ServerRequestDetonationMilliseconds = 0x4C,

        /// <summary>
        /// Gets ir led output.
        /// </summary>
        ServerRequestIrLedOutput = 0x4D,

        /// <summary>
        /// Gets recovery milliseconds.
        /// </summary>
        ServerRequestRecoveryMilliseconds = 0x4E,

        /// <summary>
        /// Gets red green blue.
        /// </summary>
        ServerRequestRedGreenBlue = 0x4F,

        /// <summary>
        /// Writes arming milliseconds.
        /// </summary>
        ServerWriteArmingMilliseconds = 0x50,

        /// <summary>
        /// Writes detonation frequency milliseconds.
        /// </summary>
        ServerWriteDetonationFrequencyMilliseconds = 0x51,

        /// <summary>
        /// Writes detonation milliseconds.
        /// </summary>
        ServerWriteDetonationMilliseconds = 0x52,

        /// <summary>
        /// Writes ir led output.
        /// </summary>
        ServerWriteIrLedOutput = 0x53,

        /// <summary>
        /// Writes recovery milliseconds.
        /// </summary>
        ServerWriteRecoveryMilliseconds = 0x54,

        /// <summary>
        /// Writes red green blue.
        /// </summary>
        ServerWriteRedGreenBlue = 0x55,

        /// <summary>
        /// Requests magazine size.
        /// </summary>
        ServerRequestMagazineSize = 0x56,

        /// <summary>
        /// Writes magazine size.
        /// </summary>
        ServerWriteMagazineSize = 0x57,

        /// <summary>
        /// Erases spifi sector.
        /// </summary>
        ServerEraseSpifiSectorDeviceCommand = 0x58,

        /// <summary>
        /// Requests zigbee api channel.
        /// </summary>
        RequestZigbeeApiChannelCommand = 0x59,

        /// <summary>
        /// Writes zigbee api channel.
        /// </summary>
        ServerWriteZigbeeApiChannelCommand = 0x5A,

        /// <summary>
        /// Requests laser lane.
        /// </summary>
        ServerRequestLaserLane = 0x5B,

        /// <summary>
        /// Writes laser lane.
        /// </summary>
        ServerWriteLaserLane = 0x5C,

        /// <summary>
        /// Requests laser lane timing.
        /// </summary>
        ServerRequestLaserLaneTiming = 0x5D,

        /// <summary>
        /// Writes laser lane timing.
        /// </summary>
        ServerWriteLaserLaneTiming = 0x5E,

        /// <summary>
        /// Request if magazine ignore or not.
        /// </summary>
        ServerRequestMagazineIgnore = 0x5F,

        /// <summary>
        /// Writes magazine ignore.
        /// </summary>
        ServerWriteMagazineIgnore = 0x60,

        /// <summary>
        /// Requests and sets name.
        /// </summary>
        ServerRequestName = 0x61,

        /// <summary>
        /// Writes name.
        /// </summary>
        ServerWriteName = 0x62,

        /// <summary>
        /// Request the core graphics console to return.
        /// </summary>
        ServerCoreGraphicsConsole = 0x63,

        /// <summary>
        /// Tells the core graphics to return from bootloader.
        /// </summary>
        ServerCoreGraphicsCommunicationReturn = 0x64,

        /// <summary>
        /// Tells core graphics to be raw.
        /// </summary>
        ServerCoreGraphicsRawMode = 0x65,

        /// <summary>
        /// Gets settings State.
        /// </summary>
        ServerGetDisplaySetting = 0x66,

        /// <summary>
        /// Request or write Slam Fire.
        /// </summary>
        ServerRequestSlamFire = 0x67,

        /// <summary>
        /// Writes slam fire.
        /// </summary>
        ServerWriteSlamFire = 0x68,

        /// <summary>
        /// Requests magazine capacity.
        /// </summary>
        ServerRequestMagazineCapacity = 0x69,

        /// <summary>
        /// Writes magazine capacity.
        /// </summary>
        ServerWriteMagazineCapacity = 0x6A,

        /// <summary>
        /// Writes laser set.
        /// </summary>
        ServerWriteLaserSet = 0x6B,

        /// <summary>
        /// Gets laser data.
        /// </summary>
        ServerRequestLaserData = 0x6C,

        /// <summary>
        /// Request usb operation status.
        /// </summary>
        ServerRequestUsbOperation = 0x6D,

        /// <summary>
        /// Write Fixed Asset.
        /// </summary>
        ServerWriteFixedAsset = 0x6E,

        /// <summary>
        /// Request Fixed Asset.
        /// </summary>
        ServerRequestFixedAsset = 0x6F,

        /// <summary>
        /// Sets Core Device Type.
        /// </summary>
        ServerSetCoreDeviceType = 0x70,

        /// <summary>
        /// Gets Core Device Type.
        /// </summary>
        ServerRequestCoreDeviceType = 0x71
    }
}
