using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.IO.Ports.Zigbee.DeviceSettings.Messages;

namespace PelbeNo.IO.Ports.Services
{
    /// <summary>
    /// Communication with serial devices.
    /// </summary>
    public interface ISerialPortService
    {
        #region Properties

        /// <summary>
        /// Gets the type of the device.
        /// </summary>
        /// <value>The type of the device.</value>
        DeviceType DeviceType { get; }

        /// <summary>
        /// Gets the FENTETRO communicator.
        /// </summary>
        /// <value>The FENTETRO communicator.</value>
        IFentetroCommunicator FentetroCommunicator { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Determines whether [is port match] [the specified compare port].
        /// </summary>
        /// <param name="comPort">The compare port.</param>
        /// <returns>
        ///   <c>true</c> if [is port match] [the specified compare port]; otherwise, <c>false</c>.
        /// </returns>
        bool IsPortMatch(string comPort);

        /// <summary>
        /// Ready this instance.
        /// </summary>
        void Ready();

        /// <summary>
        /// Sends the ammo alarm.
        /// </summary>
        /// <param name="alarmValue">The alarm value.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerAmmoAlarm(byte alarmValue);

        /// <summary>
        /// Sends the server enter command module settings.
        /// </summary>
        /// <returns>The response from the server.</returns>
        bool SendServerEnterCommandModuleSettings();

        /// <summary>
        /// Sends the server erase communication processor device command.
        /// </summary>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerEraseCommunicationProcessorDeviceCommand();

        /// <summary>
        /// Sends the the server erase device settings command.
        /// </summary>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerEraseDeviceSettingCommand();

        /// <summary>
        /// Sends the server exit command module settings.
        /// </summary>
        /// <returns>The response from the server.</returns>
        bool SendServerExitCommandModuleSettings();

        /// <summary>
        /// Sends the server force command bootloader command.
        /// </summary>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerForceCommunicationProcessorBootloaderDeviceCommand();

        /// <summary>
        /// Sends the server force device bootloader command.
        /// </summary>
        /// <param name="isConsoleVersion">if set to <c>true</c> [is console version].</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerForceDeviceBootloader(bool isConsoleVersion);

        /// <summary>
        /// Sends the server get settings.
        /// </summary>
        /// <returns>The client acknowledge setting usb operation.</returns>
        UsbDevice.Messages.ClientAcknowledgeSettingUsbOperation SendServerGetSettings();

        /// <summary>
        /// Sends the server ir mode request.
        /// </summary>
        /// <returns>The client ir mode response.</returns>
        UsbDevice.Messages.ClientIrModeResponse SendServerIrModeRequest();

        /// <summary>
        /// Sends the server information request.
        /// </summary>
        /// <returns>The client info response.</returns>
        UsbDevice.Messages.ClientInfoResponse SendServerInfoRequest();

        /// <summary>
        /// Sends the server request ammo alarm.
        /// </summary>
        /// <returns>The alarm.</returns>
        UsbDevice.Messages.ClientAlarmAmmoResponse SendServerRequestAlarmAmmo();

        /// <summary>
        /// Sends the server request arming milliseconds.
        /// </summary>
        /// <returns>The arming milliseconds.</returns>
        UsbDevice.Messages.ClientAcknowledgeArmingMilliseconds SendServerRequestArmingMilliseconds();

        /// <summary>
        /// Sends the server request boot loader version.
        /// </summary>
        /// <returns>The bootloader version.</returns>
        IDeviceSoftwareInformation SendServerRequestBootloaderVersion();

        /// <summary>
        /// Sends the server request co2 capacity.
        /// </summary>
        /// <returns>The co2 capacity.</returns>
        UsbDevice.Messages.ClientRequestCO2CapacityResponse SendServerRequestCo2Capacity();

        /// <summary>
        /// Sends the server request console device zigbee channel.
        /// </summary>
        /// <returns>The console device zigbee channel.</returns>
        UsbDevice.Messages.ClientAcknowledgeConsoleDeviceZigbeeChannel SendServerRequestConsoleDeviceZigbeeChannel();

        /// <summary>
        /// Sends the server request console version.
        /// </summary>
        /// <returns>The console version.</returns>
        IDeviceSoftwareInformation SendServerRequestConsoleVersion();

        /// <summary>
        /// Sends the server request detonation frequency milliseconds.
        /// </summary>
        /// <returns>The client acknowledge detonation frequency milliseconds.</returns>
        UsbDevice.Messages.ClientAcknowledgeDetonationFrequencyMilliseconds SendServerRequestDetonationFrequencyMilliseconds();

        /// <summary>
        /// Sends the server request detonation milliseconds.
        /// </summary>
        /// <returns>The detonation milliseconds.</returns>
        UsbDevice.Messages.ClientAcknowledgeDetonationMilliseconds SendServerRequestDetonationMilliseconds();

        /// <summary>
        /// Sends the server request device sub type.
        /// </summary>
        /// <returns>They sub type.</returns>
        UsbDevice.Messages.ClientRequestDeviceSubTypeResponse SendServerRequestDeviceSubType();

        /// <summary>
        /// Sends the server request ir led output.
        /// </summary>
        /// <returns>They client acknowledge ir led output.</returns>
        UsbDevice.Messages.ClientAcknowledgeIrLedOutput SendServerRequestIrLedOutput();

        /// <summary>
        /// Sends the server request local identifier.
        /// </summary>
        /// <returns>The local identifier.</returns>
        UsbDevice.Messages.ClientLocalIdResponse SendServerRequestLocalId();

        /// <summary>
        /// Sends the server request magazine capacity.
        /// </summary>
        /// <returns>The magazine capacity.</returns>
        UsbDevice.Messages.ClientMagazineCapacityResponse SendServerRequestMagazineCapacity();

        /// <summary>
        /// Sends the server request magazine size.
        /// </summary>
        /// <returns>The magazine size.</returns>
        UsbDevice.Messages.ClientMagazineSizeResponse SendServerRequestMagazineSize();

        /// <summary>
        /// Sends the server request command pulse length.
        /// </summary>
        /// <returns>The pulse length.</returns>
        UsbDevice.Messages.ClientRequestPulseLengthResponse SendServerRequestPulseLength();

        /// <summary>
        /// Sends the server request slam fire.
        /// </summary>
        /// <returns>The slam fire.</returns>
        UsbDevice.Messages.ClientSlamFireResponse SendServerRequestSlamFire();

        /// <summary>
        /// Sends the server request recovery milliseconds.
        /// </summary>
        /// <returns>The recovery milliseconds.</returns>
        UsbDevice.Messages.ClientAcknowledgeRecoveryMilliseconds SendServerRequestRecoveryMilliseconds();

        /// <summary>
        /// Sends the server request red green blue.
        /// </summary>
        /// <returns>The red green blue.</returns>
        UsbDevice.Messages.ClientAcknowledgeRedGreenBlue SendServerRequestRedGreenBlue();

        /// <summary>
        /// Sends the server request zigbee address.
        /// </summary>
        /// <returns>The zigbee address.</returns>
        UsbDevice.Messages.ClientAcknowledgeCommandModuleZigbeeAddress SendServerRequestZigbeeAddress();

        /// <summary>
        /// Sends the server request zigbee channel.
        /// </summary>
        /// <returns>The zigbee channel.</returns>
        UsbDevice.Messages.ClientAcknowledgeCommandModuleZigbeeChannel SendServerRequestZigbeeChannel();

        /// <summary>
        /// Sends the server request zigbee version.
        /// </summary>
        /// <returns>The zigbee version.</returns>
        UsbDevice.Messages.ClientZigbeeVersionResponse SendServerRequestZigbeeVersion();

        /// <summary>
        /// Sends the server reset.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>Response from server.</returns>
        bool SendServerReset(SoftwareState state = SoftwareState.Application);

        /// <summary>
        /// Sends the server set magazine debug.
        /// </summary>
        /// <param name="usbOperationEnabled">if set to <c>true</c> [usb operation enabled].</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerSetMagazineDebug(bool usbOperationEnabled);

        /// <summary>
        /// Sends the server magazine ignore request.
        /// </summary>
        /// <returns>Enabled or not.</returns>
        UsbDevice.Messages.ClientMagazineIgnoreResponse SendServerMagazineIgnoreRequest();

        /// <summary>
        /// Sends the server write magazine ignore.
        /// </summary>
        /// <param name="enabled">If set to <c>true</c> [enabled].</param>
        /// <returns>Enabled or not.</returns>
        UsbDevice.Messages.ClientMagazineIgnoreResponse SendServerWriteMagazineIgnore(bool enabled);

        /// <summary>
        /// Sends the server set usb operation.
        /// </summary>
        /// <param name="usbOperationEnabled">if set to <c>true</c> [usb operation enabled].</param>
        /// <returns>On or not.</returns>
        bool SendServerSetUsbOperation(bool usbOperationEnabled);

        /// <summary>
        /// Sends the server get usb operation.
        /// </summary>
        /// <returns>On or not. Nullable.</returns>
        bool? SendServerGetUsbOperation();

        /// <summary>
        /// Sends the server start device application.
        /// </summary>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerStartDeviceApplication();

        /// <summary>
        /// Sends the server status command.
        /// </summary>
        /// <returns>The client status response.</returns>
        UsbDevice.Messages.ClientStatusResponse SendServerStatusCommand();

        /// <summary>
        /// Sends the server unlock boot loader.
        /// </summary>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerUnlockBootloader();

        /// <summary>
        /// Sends the server Update the Device.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        /// <param name="page">The page.</param>
        /// <param name="calculatedCheckSum">The calculated check sum.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerUpdateDevice(byte pageNumber, byte[] page, byte calculatedCheckSum);

        /// <summary>
        /// Sends the server write arming milliseconds.
        /// </summary>
        /// <param name="milliseconds">The milliseconds.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerWriteArmingMilliseconds(int milliseconds);

        /// <summary>
        /// Sends the server write co2 capacity.
        /// </summary>
        /// <param name="co2Capacity">The co2 capacity.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerWriteCo2Capacity(int co2Capacity);

        /// <summary>
        /// Sends the server write console device zigbee channel.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerWriteConsoleDeviceZigbeeChannel(string channel);

        /// <summary>
        /// Sends the server write detonation frequency milliseconds.
        /// </summary>
        /// <param name="milliseconds">The milliseconds.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerWriteDetonationFrequencyMilliseconds(int milliseconds);

        /// <summary>
        /// Sends the server write detonation milliseconds.
        /// </summary>
        /// <param name="milliseconds">The milliseconds.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerWriteDetonationMilliseconds(int milliseconds);

        /// <summary>
        /// Sends the server write device sub type.
        /// </summary>
        /// <param name="subType">The sub type.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerWriteDeviceSubType(SubType subType);

        /// <summary>
        /// Sends the server write ir led output.
        /// </summary>
        /// <param name="irLedOuput">The ir led ouput.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerWriteIrLedOutput(IrLedOuput irLedOuput);

        /// <summary>
        /// Sends the server write local identifier.
        /// </summary>
        /// <param name="infraredId">The infrared identifier.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerWriteLocalId(short infraredId);

        /// <summary>
        /// Sends the server write magazine capacity.
        /// </summary>
        /// <param name="magazineCapacity">The magazine capacity.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerWriteMagazineCapacity(int magazineCapacity);

        /// <summary>
        /// Sends the server write magazine size.
        /// </summary>
        /// <param name="magazineSize">Size of the magazine.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerWriteMagazineSize(int magazineSize);

        /// <summary>
        /// Sends the server write pulse length.
        /// </summary>
        /// <param name="pulseLength">Length of the pulse.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerWritePulseLength(int pulseLength);

        /// <summary>
        /// Sends the server write recovery milliseconds.
        /// </summary>
        /// <param name="milliseconds">The milliseconds.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerWriteRecoveryMilliseconds(int milliseconds);

        /// <summary>
        /// Sends the server write red green blue.
        /// </summary>
        /// <param name="teamColor">Color of the team.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerWriteRedGreenBlue(TeamColor teamColor);

        /// <summary>
        /// Sends the server write setting.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>The response acknoledge setting.</returns>
        ClientAcknowledgeSettingUsbOperation SendServerWriteSetting(int number);

        /// <summary>
        /// Writes to slam fire with the specified value.
        /// </summary>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <returns></returns>
        bool SendServerWriteSlamFire(bool enabled);

        /// <summary>
        /// Sends the server write zigbee channel.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerWriteZigbeeChannel(string channel);

        /// <summary>
        /// Servers the write hero blast ir mode request.
        /// </summary>
        /// <param name="gunOutputMode">The gun output mode.</param>
        /// <returns>If the server command was successful or not</returns>
        bool ServerWriteHeroBlastIrModeRequest(GunOutputMode gunOutputMode);

        /// <summary>
        /// Sends the server write fixed asset.
        /// </summary>
        /// <param name="hitTimeout">The hit timeout.</param>
        /// <returns>If the server command was successful or not</returns>
        bool SendServerWriteFixedAsset(int hitTimeout);

        /// <summary>
        /// Toggles the data terminal ready.
        /// </summary>
        void ToggleDataTerminalReady();

        /// <summary>
        /// Sends the server Command Module Zigbee Channel.
        /// </summary>
        /// <param name="hexValue">The hexadecimal value to write, or null to return current value.</param>
        /// <returns>Zigbee Channel in hexadecimal (null if error)</returns>
        ClientCcmZigbeeChannel SendServerCcmZigbeeChannel(string hexValue = null);

        /// <summary>
        /// Sends the server CCM version.
        /// </summary>
        /// <returns>The CCM version.</returns>
        ClientCcmVersion SendServerCcmVersion();

        /// <summary>
        /// Gets the CCM zigbee address.
        /// </summary>
        /// <returns></returns>
        ClientAcknowledgeCommandModuleZigbeeAddress SendServerCcmZigbeeAddress();

        /// <summary>
        /// Servers the ccm commit settings.
        /// </summary>
        /// <returns>Success</returns>
        bool SendServerCcmCommitSettings();

        /// <summary>
        /// Tries to communicate with IrPistol to find out what lane its at.
        /// </summary>
        /// <returns>
        /// 785 nanometer lane, or null if error
        /// </returns>
        ClientLaserLaneResponse SendServerLaserLaneRequest();

        /// <summary>
        /// Tries to communicate with IrPistol to find out what lane timing is at.
        /// </summary>
        /// <returns>
        /// 785 nanometer lane timing, or null if error
        /// </returns>
        ClientLaserLaneTimingResponse SendServerLaserLaneTimingRequest();

        /// <summary>
        /// Writes the 785 nanometer lane.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>
        /// True if success, False if error
        /// </returns>
        bool SendServerWrite785NanoMeterLane(LaserLaneType type);

        /// <summary>
        /// Writes the 785 nanometer lane timing.
        /// </summary>
        /// <param name="laneNumber">The lane number.</param>
        /// <param name="laneTimingMs">The lane timing ms.</param>
        /// <returns>True if success, False if error</returns>
        bool SendServerWrite785NanoMeterLaneTiming(int laneNumber, int laneTimingMs);

        /// <summary>
        /// Writes the laser set.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <returns></returns>
        ClientLaserSetResponse SendServerWriteLaserSet(IrLaserModuleMode? mode);

        /// <summary>
        /// Sends the server request laser data.
        /// </summary>
        /// <returns></returns>
        ClientLaserDataResponse SendServerRequestLaserData();

        /// <summary>
        /// Sends the server CCM my address.
        /// </summary>
        /// <param name="myAddress"></param>
        /// <returns></returns>
        ClientCcmMyAddress SendServerCcmMyAddress(short myAddress);

        /// <summary>
        /// Sends the server ccm radio retry.
        /// </summary>
        /// <returns></returns>
        ClientCcmRadioRetry SendServerCcmRadioRetry();

        /// <summary>
        /// Writes name to the device.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        ClientNameResponse SendServerWriteName(string name);

        /// <summary>
        /// Sends the server name request.
        /// </summary>
        /// <returns></returns>
        ClientNameResponse SendServerNameRequest();

        /// <summary>
        /// Sends get display setting request to the device.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        ClientSmartDeviceDisplaySettingResponse SendServerGetDisplaySetting(SmartDeviceDisplaySettingType type);

        /// <summary>
        /// Sends the server write display setting.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <returns></returns>
        ClientSmartDeviceWriteSettingResponse SendServerWriteDisplaySetting(SmartDeviceDisplaySettingType type, bool enabled);

        /// <summary>
        /// Sends the server get trigger setting.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        ClientTriggerSettingResponse SendServerGetTriggerSetting(TriggerType type);

        /// <summary>
        /// Sends the server write trigger setting.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="mode">The mode.</param>
        /// <returns></returns>
        ClientTriggerWriteSettingResponse SendServerWriteTriggerSetting(TriggerType type, TriggerEffectMode mode);

        /// <summary>
        /// Sends the server request fixed asset.
        /// </summary>
        /// <returns></returns>
        ClientFixedAssetResponse SendServerRequestFixedAsset();

        /// <summary>
        /// Sends the server write core device type.
        /// </summary>
        /// <param name="deviceType">Type of the device.</param>
        /// <returns></returns>
        bool SendServerWriteCoreDeviceType(DeviceType deviceType);

        /// <summary>
        /// Disconnects the device.
        /// </summary>
        void DisconnectDevice();

        #endregion
    }
}
