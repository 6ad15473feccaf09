using System;
using System.Linq;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.IO.Ports.Zigbee.LegacyPg;
using PelbeNo.IO.Ports.Zigbee.LegacyPg.Commands;
using PelbeNo.IO.Ports.Zigbee.LegacyPg.Messages;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.SRRF;
using PelbeNo.IO.Ports.SRRF.Commands;
using PelbeNo.IO.Ports.SRRF.Messages;
using PelbeNo.IO.Ports.Infrared;
using PelbeNo.IO.Ports.Infrared.Commands;
using PelbeNo.IO.Ports.Infrared.Messages;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    /// <summary>
    /// Models a device connected to the host. If the device is a com port device, will retrieve
    /// the device type. If not a com port device will be enumerated from driver name.
    /// All <see cref="IDeviceSoftwareInformation"/> will be initialized through
    /// the <see cref="UsbDeviceDetector"/>.
    /// </summary>
    public class UsbDevice : IUsbDevice, IDeviceSoftwareInformation
    {
        #region Constants

        /// <summary>
        /// 800 ms doubled, 1600 ms.
        /// </summary>
        private const int CcmResponseWait = 800 * 2;
        private const int ConsoleDeviceWait = 2500;
        private const int DeviceResponseWait = 250;

        private const string MagtekVendorId = "0801";
        private const string MagtekProductIdKioskMode = "0001";
        private const string MagtekProductIdIceMode = "0002";
        private const string FtdiVendorId = "0403";
        private const string CcmProductId = "80A0";
        private const string TcmProductId = "80A1";
        private const string ConsoleDeviceProductId = "80A2";

        private const int CcmBaudRate = 38400;
        private const int ConsoleDeviceBaudRate = 115200;
        private const int SrrfDeviceBaudRate = 9600;
        private const int InfraredDeviceBaudRate = 115200;

        #endregion //Constants

        #region Locals
        /// <summary>
        /// Single shared signal between the serial receive thread and the probing thread. It
        /// auto-resets after each successful wait, so each WaitOne consumes exactly one reply; a
        /// reply that arrives after a timeout stays set and can satisfy the next probe's wait.
        /// </summary>
        private readonly AutoResetEvent _proceedAutoReset = new AutoResetEvent(false);

        private bool _checkingCcm;
        private int _nackCount;
        private bool _isConsole;
        private readonly bool _publishOpenCommunicationFailure;
        private readonly IEventHub _eventHub;

        #endregion Locals

        #region Events
        public event EventHandler<DeviceTypeFindCompleteEventArgs> DeviceTypeFindComplete;
        #endregion//Events

        #region Constructors

        public UsbDevice(DeviceHardwareInformation deviceHardwareInformation, bool publishOpenCommunicationFailure = true) :
            this(deviceHardwareInformation, publishOpenCommunicationFailure, Container.GetObject<IEventHub>())
        {

        }

        public UsbDevice(DeviceHardwareInformation deviceHardwareInformation, bool publishOpenCommunicationFailure, IEventHub eventHub)
        {
            _publishOpenCommunicationFailure = publishOpenCommunicationFailure;
            _eventHub = eventHub;

            DeviceType = DeviceType.Undetermined;
            ComPort = deviceHardwareInformation.ComPort;
            DeviceHardwareInformation = deviceHardwareInformation;
        }

        #endregion //Constructors

        #region Public Properties

        /// <summary>
        /// Gets the com port of the device, if it has one
        /// </summary>
        public string ComPort { get; private set; }

        /// <summary>
        /// Gets whether this device is a com port device
        /// </summary>
        public bool IsComDevice => !String.IsNullOrEmpty(ComPort);

        /// <summary>
        /// Gets the vendor/product pairing of the device
        /// </summary>
        public DeviceHardwareInformation DeviceHardwareInformation { get; private set; }

        /// <summary>
        /// Gets the serial port communicator that will be used to send commands
        /// and receive events. This communicator should be re-used for the command
        /// center module as well since the socket is already open and ready to send
        /// commands.
        /// </summary>
        public ISerialPortCommunicator SerialPortCommunicator { get; private set; }

        /// <summary>
        /// Gets the address of the device
        /// </summary>
        public string Address { get; private set; }

        /// <summary>
        /// Gets the channel with which the device is communicating
        /// </summary>
        public string Channel { get; private set; }

        /// <summary>
        /// Gets the determined <see cref="DeviceType"/> of this <see cref="IUsbDevice"/>.
        /// </summary>
        public DeviceType DeviceType { get; private set; }

        /// <summary>
        /// Gets the bootloader version of the device
        /// </summary>
        public string BootloaderVersion { get; private set; }

        /// <summary>
        /// Gets the software version of the device, where applicable
        /// </summary>
        public string SoftwareVersion { get; private set; }

        /// <summary>
        /// Gets the graphics application version, when applicable
        /// </summary>
        public string GraphicsApplicationVersion { get; private set; }

        /// <summary>
        /// Gets the graphics bootloader version, when applicable
        /// </summary>
        public string GraphicsBootloaderVersion { get; private set; }

        /// <summary>
        /// Gets the graphics image version, when applicable
        /// </summary>
        public string GraphicsImageVersion { get; private set; }

        /// <summary>
        /// Gets the audio version, when applicable
        /// </summary>
        public string AudioVersion { get; private set; }

        /// <summary>
        /// Gets the com processor version, when applicable
        /// </summary>
        public string ComProcessorVersion { get; private set; }

        /// <summary>
        /// Gets the com processor bootloader version, when applicable
        /// </summary>
        public string ComProcessorBootloaderVersion { get; private set; }

        /// <summary>
        /// Gets the CAN Modem version, when applicable
        /// </summary>
        public string CANModemVersion { get; private set; }

        /// <summary>
        /// Gets whether this device is in the bootloader
        /// </summary>
        public bool IsInBootloader { get; private set; }

        /// <summary>
        /// Gets whether this device is an old device version
        /// </summary>
        public bool IsOldDeviceVersion { get; private set; }

        /// <summary>
        /// Gets whether this device has sent an update event indicating a communication
        /// setting has changed, requiring the device to be re-enumerated (for ide + pairing
        /// of HID + Com)
        /// </summary>
        public bool RequiresEepromUpdate { get; private set; }

        /// <summary>
        /// Gets whether the device has a 785 nano meter laser in it
        /// </summary>
        public bool Has785NanoMeterLaser { get; private set; }

        #endregion //Public Properties

        #region Public Methods

        /// <summary>
        /// Starts the detection of the device type in a separate thread.
        /// </summary>
        public void StartDeviceTypeFind()
        {
            // Detection blocks on sleeps and waits, so it runs on a background thread that will
            // not keep the process alive; the result arrives through DeviceTypeFindComplete.
            new Thread(FindDeviceType) {IsBackground = true}.Start();
        }

        #endregion //Public Methods

        #region Private Methods

        /// <summary>
        /// Maps the detected type back to a USB product id; every type not listed falls to the
        /// default. Example: TryggQ gives 0x80A1, matching TcmProductId "80A1".
        /// </summary>
        public ushort GetDeviceProductId()
        {
            switch (DeviceType)
            {
                case DeviceType.ZigbeeBridgeMode:
                    return 0x80A0;

                case DeviceType.TryggQ:
                    return 0x80A1;

                case DeviceType.LegacyPregnancy:
                case DeviceType.PregnancyConsole:
                case DeviceType.PregnancyConsolePRO:
                case DeviceType.ServiceConsolePro:
                case DeviceType.ReadOnlyConsolePro:
                case (DeviceType)3:
                case (DeviceType)5:
                case (DeviceType)7:
                case (DeviceType)8:
                case (DeviceType)9:
                case (DeviceType)15:
                case (DeviceType)19:
                case (DeviceType)20:
                case (DeviceType)22:
                case (DeviceType)23:
                case (DeviceType)24:
                case (DeviceType)27:
                case (DeviceType)29:
                case (DeviceType)30:
                case (DeviceType)32:
                case (DeviceType)35:
                case (DeviceType)38:
                case (DeviceType)42:
                case (DeviceType)48:
                case (DeviceType)53:
                case (DeviceType)55:
                case (DeviceType)56:
                case (DeviceType)2000:
                case (DeviceType)2001:
                    return 0x80A2;

                default:
                    return 0x6001;
            }
        }

        private void FindDeviceType()
        {
            if (DeviceHardwareInformation.IsComDevice)
            {
                // Opened at the console speed first; later probes switch speed and message format
                // on this same communicator rather than reopening the port.
                SerialPortCommunicator = new SerialPortCommunicator(ComPort, ConsoleDeviceBaudRate, new UpdateDeviceMessageFactory(ComPort));
                SerialPortCommunicator.MessageReceived += SerialPortCommunicatorMessageReceived;

                // On open failure the device is reported removed and the find reported failed
                // before the optional hub failure event, so listeners see the result even when
                // that event is suppressed.
                if (!SerialPortCommunicator.Open())
                {
                    DeviceType = DeviceType.Undetermined;

                    SendDeviceDetectionStatus(UsbDeviceDetectionStatus.Removed);

                    OnDeviceTypeFindComplete(false);

                    if (_publishOpenCommunicationFailure)
                    {
                        _eventHub.Publish(new FailedToConnectToDeviceEventArgs(this));
                    }

                    return;
                }

                // Probe order matters: each step changes baud rate or message factory on the same
                // open port, and later probes assume the earlier ones failed. The legacy probe is
                // skipped once a NACK has marked the device as a console.
                if (TryFindDeviceDriverMatch())
                    return;
                    
                if (TryFindControlCenterModule())
                    return;

                if (!_isConsole && TryFindLegacyVersion())
                    return;

                if (TryFindConsoleVersionDevice())
                    return;

                if (TryFindSrrfDevice())
                    return;

                if (TryFindInfraredDevice())
                    return;

                OnDeviceTypeFindComplete(false);
                SendDeviceDetectionStatus(UsbDeviceDetectionStatus.NotFound);

                // Disposed only when nothing matched; on success the communicator stays open for
                // reuse, as described on the property.
                SerialPortCommunicator.Dispose();
            }
            else
            {
                // Without a com port only the VID/PID table can identify the device; no serial
                // probing is attempted.
                if (TryFindDeviceDriverMatch())
                    return;

                OnDeviceTypeFindComplete(false);
            }
        }

        private void SendDeviceDetectionStatus(UsbDeviceDetectionStatus status)
        {
            _eventHub?.Publish(new UsbDeviceDetectionStatusEventArgs(status));
        }

        /// <summary>
        /// Attempts to find a USB driver VID/PID that corrolates to a device type.
        /// This will also set the appropriate <see cref="IDeviceSoftwareInformation"/> properties
        /// related to port numbers and device software versions.
        /// </summary>
        private bool TryFindDeviceDriverMatch()
        {
            var success = false;

            if (DeviceHardwareInformation.VendorId == MagtekVendorId)
            {
                if (DeviceHardwareInformation.ProductId == MagtekProductIdIceMode || 
                    DeviceHardwareInformation.ProductId == MagtekProductIdKioskMode)
                {
                    DeviceType = DeviceHardwareInformation.ProductId == MagtekProductIdIceMode
                                                ? DeviceType.Ice
                                                : DeviceType.Kiosk;
                    success = true;

                    OnDeviceTypeFindComplete(true);
                }
            }

            if (DeviceHardwareInformation.VendorId == FtdiVendorId)
            {
                // FTDI product ids map directly to a type, except the console id which still needs
                // probing to tell the legacy board from a service console.
                if (DeviceHardwareInformation.ProductId == CcmProductId) //Old device does not have ccm though
                {
                    DeviceType = DeviceType.ZigbeeBridgeMode;
                    success = RequestCcmZigbeeDetails();
                }
                else if (DeviceHardwareInformation.ProductId == TcmProductId)
                {
                    success = true;
                    DeviceType = DeviceType.TryggQ;

                    OnDeviceTypeFindComplete(true);
                }
                else if (DeviceHardwareInformation.ProductId == ConsoleDeviceProductId)
                {
                    if (!_isConsole && TryFindLegacyVersion()) //Gun board
                        success = true;
                    else if (TryFindConsoleVersionDevice()) //Service console
                        success = true;
                }
                else //Unexpected
                {
                    // Any other FTDI product id is flagged for an EEPROM update; the flag survives
                    // only if a later probe succeeds, see OnDeviceTypeFindComplete.
                    RequiresEepromUpdate = true;
                }
            }
                
            return success;
        }

        private bool RequestCcmZigbeeDetails()
        {
            SerialPortCommunicator.EnableCcmParsing(true);

            // The module is registered before querying so the service can route replies; on a null
            // result it is removed again and CCM parsing turned off so later probes on this port
            // parse normally.
            SerialCommandCenterModuleManager.Instance.AddCcm(SerialPortCommunicator, "");

            var service = new Services.ZigbeeBridgeModeService(SerialPortCommunicator);

            var zigbeeInfo = service.RetrieveAllZigbeeInformation();

            if (zigbeeInfo == null)
            {
                SerialCommandCenterModuleManager.Instance.RemoveCcm(ComPort);
                SerialPortCommunicator.EnableCcmParsing(false);

                return false;
            }

            Address = zigbeeInfo.Address;
            SoftwareVersion = zigbeeInfo.Version.ToStringWithModifier();
            Channel = zigbeeInfo.Channel;
            // Bootloader version is fixed here rather than read from the device.
            BootloaderVersion = "1.0";
            _checkingCcm = false;

            OnDeviceTypeFindComplete(true);

            return true;
        }

        private bool TryFindControlCenterModule()
        {
            return RequestCcmZigbeeDetails();
        }

        /// <summary>
        /// Attempts to find legacy versions of the Gun board since all we know at this
        /// point is that the VID/PID is FTDI/0702
        /// </summary>
        private bool TryFindLegacyVersion()
        {
            // Always use the 115200 baudrate for old HHD.
            SerialPortCommunicator.ChangeBaudRate(ConsoleDeviceBaudRate);

            //Wait for the device to settle
            Thread.Sleep(1000);

            //Ask about bootloader versions
            new ServerRequestBootloaderVersion(SerialPortCommunicator).Send();

            //Wait for HHD 2020 Version
            if (_proceedAutoReset.WaitOne(DeviceResponseWait) && DeviceType != DeviceType.Undetermined)
            {
                OnDeviceTypeFindComplete(true);
                return true;
            }

            // Only asked if the bootloader request gave no reply or left the type undetermined.
            new ServerRequestNonConsoleVersion(SerialPortCommunicator).Send();

            // DeviceType is set by HandleVersionMessage on the receive thread before the event is
            // released, so checking it after the wait is how a NACK is told apart from a real
            // identification.
            if (_proceedAutoReset.WaitOne(DeviceResponseWait) && DeviceType != DeviceType.Undetermined)
            {
                OnDeviceTypeFindComplete(true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Attempts to detect whether the device is a console device, and if so, which one
        /// </summary>
        private bool TryFindConsoleVersionDevice()
        {
            //Console devices talk at 115200
            // Always use 115200 for console device
            SerialPortCommunicator.ChangeBaudRate(ConsoleDeviceBaudRate);

            //Wait for the device to settle
            Thread.Sleep(1000);

            //Ask about version for console device so that we know with certainty
            new ServerRequestConsoleVersion(SerialPortCommunicator).Send();

            //If we don't get a response then we can move on to find out what it is
            if (_proceedAutoReset.WaitOne(ConsoleDeviceWait) && DeviceType != DeviceType.Undetermined)
            {
                //Sometimes after being in the bootloader on console devices, it will send a message indicating
                //bootloader is in active(got bad image?) and all versions are 0.0, so we need ot resend after wait.
                if (DeviceType == DeviceType.PregnancyConsole && GraphicsApplicationVersion != null &&
                    GraphicsBootloaderVersion != null && GraphicsImageVersion != null &&
                    GraphicsApplicationVersion.StartsWith("0.0") && GraphicsBootloaderVersion.StartsWith("0.0") &&
                    GraphicsImageVersion.StartsWith("0.0"))
                {
                    // Re-query after a short pause when all three graphics versions begin with
                    // 0.0; the second reply, if any, overwrites them. Its outcome is not checked,
                    // so the find succeeds either way.
                    Thread.Sleep(500);
                    new ServerRequestConsoleVersion(SerialPortCommunicator).Send();
                    _proceedAutoReset.WaitOne(DeviceResponseWait);
                }

                OnDeviceTypeFindComplete(true);
                return true;
            }

            //Console device did not respond and we know this is not a legacy version
            //So at this point we'll what a legacy pregnancy device is doing
            SerialPortCommunicator.ChangeMessageFactory(new LegacyPgZigbeeMessageFactory());

            if (_proceedAutoReset.WaitOne(DeviceResponseWait) && DeviceType != DeviceType.Undetermined)
            {
                // Registration is acknowledged before the version query; the query reply sets
                // SoftwareVersion, but success does not depend on it.
                new ServerAcknowledgeRegistration(10, "iCE Update", SerialPortCommunicator).Send();
                new ServerQueryVersion(SerialPortCommunicator).Send();

                _proceedAutoReset.WaitOne(DeviceResponseWait);

                OnDeviceTypeFindComplete(true);
                return true;
            }

            return false;
        }

        private bool TryFindSrrfDevice()
        {
            SerialPortCommunicator.ChangeBaudRate(SrrfDeviceBaudRate);
            SerialPortCommunicator.ChangeMessageFactory(new SrrfApiMessageFactory());

            new ServerApiEnterApiMode(SerialPortCommunicator).Send();
            new ServerApiSerialNumberRequest(SerialPortCommunicator).Send();

            // 120 ms covers both commands; success requires the serial number reply specifically,
            // since any other message that releases the wait leaves the type unchanged.
            if (!_proceedAutoReset.WaitOne(120) || DeviceType != DeviceType.SmartRail)
                return false;

            new ServerApiQuit(SerialPortCommunicator).Send();

            // If the quit command is not acknowledged within 50 ms the device is hard reset
            // instead; the factory is switched to the normal format in both cases.
            if (!_proceedAutoReset.WaitOne(50))
            {
                new ServerApiHardwareReset(SerialPortCommunicator).Send();
            }

            SerialPortCommunicator.ChangeMessageFactory(new SrrfMessageFactory());

            OnDeviceTypeFindComplete(true);

            return true;
        }

        private bool TryFindInfraredDevice()
        {
            SerialPortCommunicator.ChangeBaudRate(InfraredDeviceBaudRate);
            SerialPortCommunicator.ChangeMessageFactory(new InfraredMessageFactory());
            // DTR is pulsed high then low, with 100 ms before querying so the device can announce
            // itself.
            SerialPortCommunicator.SetDTR(true);
            SerialPortCommunicator.SetDTR(false);
            Thread.Sleep(100);

            new ServerAreYouThere(SerialPortCommunicator).Send();

            if (_proceedAutoReset.WaitOne(500))
            {
                OnDeviceTypeFindComplete(true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fires at most once per detection path; each Try method calls it itself before returning
        /// true, so FindDeviceType only reports failure when every probe returned false.
        /// Unsubscribing first stops late replies from changing DeviceType or properties after
        /// listeners have the result.
        /// </summary>
        internal void OnDeviceTypeFindComplete(bool success)
        {
            if (SerialPortCommunicator != null)
            {
                SerialPortCommunicator.MessageReceived -= SerialPortCommunicatorMessageReceived;
            }

            // An EEPROM update is only reported for a successful find; on failure the flag is
            // cleared whatever set it earlier.
            RequiresEepromUpdate &= success;

            DeviceTypeFindComplete?.Invoke(this, new DeviceTypeFindCompleteEventArgs(success, DeviceType));
        }

        private void SerialPortCommunicatorMessageReceived(ISerialMessage obj)
        {
            // Each handler receives null unless the message is of its type, so exactly the
            // matching handlers act and the rest return immediately.
            HandleCcmMessage(obj as ClientAcknowledgeCommandModuleSettings);

            HandleVersionMessage(obj as BaseClientAcknowledgeVersion);

            HandleNegativeAcknowledge(obj as ClientNegativeAcknowledge);

            HandleLegacyPgMessage(obj as ClientSyncGun);

            HandleLegacyPgVersionMessage(obj as ClientVersionResponse);

            HandleSrrfSerialNumberResponse(obj as ClientApiSerialNumberResponse);

            HandleSrrfAcknowledge(obj as ClientApiAcknowledge);

            HandleInfraredAnnounce(obj as ClientAnnounce);
        }

        private void HandleCcmMessage(ClientAcknowledgeCommandModuleSettings message)
        {
            if (message == null || !message.IsValidAcknowledgement)
                return;

            DeviceType = DeviceType.ZigbeeBridgeMode;

            _proceedAutoReset.Set();
        }

        private void HandleVersionMessage(BaseClientAcknowledgeVersion message)
        {
            if (message == null)
                return;

            if (message.IsValidAcknowledgement)
            {
                UpdateInformation((IDeviceSoftwareInformation)message);
            }

            // The wait is released even for an invalid acknowledgement; callers then rely on
            // DeviceType still being undetermined to treat it as a miss.
            _proceedAutoReset.Set();
        }

        private void HandleNegativeAcknowledge(ClientNegativeAcknowledge message)
        {
            if (message == null)
                return;

            _nackCount++;
            // The last NACK wins: a later non-console NACK clears the console flag, which
            // FindDeviceType and TryFindDeviceDriverMatch then use to skip or run the legacy
            // probe.
            _isConsole = message.IsConsoleNack;

            // While the CCM check is active the first two NACKs are absorbed and only the third
            // releases the waiting probe; outside that check every NACK releases it, so the probe
            // fails fast instead of waiting out its timeout.
            if (!_checkingCcm || _nackCount > 2)
            {
                _proceedAutoReset.Set();
            }
        }

        private void HandleLegacyPgMessage(ClientSyncGun message)
        {
            if (message == null)
                return;

            DeviceType = DeviceType.LegacyPregnancy;
            _isConsole = false;

            _proceedAutoReset.Set();
        }

        private void HandleLegacyPgVersionMessage(ClientVersionResponse message)
        {
            if (message == null)
                return;

            SoftwareVersion = message.Version;

            _proceedAutoReset.Set();
        }

        private void HandleSrrfSerialNumberResponse(ClientApiSerialNumberResponse message)
        {
            if (message == null)
                return;

            DeviceType = DeviceType.SmartRail;
            RequiresEepromUpdate = false;
            Address = message.EsnAsString;
            // The serial number becomes the host address used for later SRRF traffic on this
            // communicator.
            SerialPortCommunicator.HostAddress = Address;

            _proceedAutoReset.Set();
        }

        private void HandleSrrfAcknowledge(ClientApiAcknowledge message)
        {
            if (message == null)
                return;

            _proceedAutoReset.Set();
        }

        private void HandleInfraredAnnounce(ClientAnnounce message)
        {
            if (message == null)
                return;

            DeviceType = DeviceType.Infrared;
            RequiresEepromUpdate = false;

            _proceedAutoReset.Set();
        }

        private void UpdateInformation(IDeviceSoftwareInformation deviceInformation)
        {
            BootloaderVersion = deviceInformation.BootloaderVersion;
            SoftwareVersion = deviceInformation.SoftwareVersion;
            GraphicsApplicationVersion = deviceInformation.GraphicsApplicationVersion;
            GraphicsBootloaderVersion = deviceInformation.GraphicsBootloaderVersion;
            GraphicsImageVersion = deviceInformation.GraphicsImageVersion;
            AudioVersion = deviceInformation.AudioVersion;
            ComProcessorVersion = deviceInformation.ComProcessorVersion;
            ComProcessorBootloaderVersion = deviceInformation.ComProcessorBootloaderVersion;
            CANModemVersion = deviceInformation.CANModemVersion;
            // DeviceType comes from the message, so a version reply alone is enough to identify
            // the device.
            DeviceType = deviceInformation.DeviceType;
            IsInBootloader = deviceInformation.IsInBootloader;
            IsOldDeviceVersion = deviceInformation.IsOldDeviceVersion;
            // The laser flag is forced true for the three PRO console types even if the device
            // reports false.
            Has785NanoMeterLaser = deviceInformation.Has785NanoMeterLaser || 
                deviceInformation.DeviceType == DeviceType.PregnancyConsolePRO ||
                deviceInformation.DeviceType == DeviceType.ServiceConsolePro ||
                deviceInformation.DeviceType == DeviceType.ReadOnlyConsolePro;
        }

        #endregion //Private Methods
    }
}
