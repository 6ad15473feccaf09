/*
 * Works out what kind of device sits behind a serial port by probing it with three protocols in
 * turn, then reports the outcome through DeviceTypeFindComplete. StartDeviceTypeFind runs
 * FindDeviceType on a background thread. That thread opens a SerialPortCommunicator and tries a
 * console version request, an SRRF API serial-number request and an infrared request, each with
 * its own baud rate and message factory. Incoming messages reach
 * SerialPortCommunicatorMessageReceived, whose handlers store the reported details and signal
 * _proceedAutoReset, while the probing thread waits on that event with a timeout after each
 * request.
 */
using System;
using System.Threading;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.SRRF;
using PelbeNo.IO.Ports.SRRF.Commands;
using PelbeNo.IO.Ports.SRRF.Messages;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.Infrared;
using PelbeNo.IO.Ports.Infrared.Messages;

namespace PelbeNo.IO.Ports.UsbDevice.Utility
{
    public class StressVestUsbDevice : IUsbDevice, IDeviceSoftwareInformation
    {
        /// <summary>
        /// Baud rates for each probe: the console and infrared probes share 115200, and the SRRF
        /// probe uses 9600.
        /// </summary>
        private const int ConsoleDeviceBaudRate = 115200;
        private const int InfraredDeviceBaudRate = 115200;
        private const int SrrfDeviceBaudRate = 9600;
        /// <summary>
        /// Milliseconds the console probe waits for a version reply; the SRRF and infrared probes
        /// wait 500 ms instead.
        /// </summary>
        private const int ConsoleDeviceWait = 250;

        /// <summary>
        /// The hand-off between the receive handlers and the probing thread. A handler calls Set
        /// once it has stored a reply, which wakes the waiting probe. Because the event is
        /// auto-reset, each Set releases a single WaitOne.
        /// </summary>
        private readonly AutoResetEvent _proceedAutoReset = new AutoResetEvent(false);
        private readonly IEventHub _eventHub;

        public event EventHandler<DeviceTypeFindCompleteEventArgs> DeviceTypeFindComplete;

        /// <summary>
        /// Resolves the event hub from Container; use the other constructor to supply one directly.
        /// </summary>
        public StressVestUsbDevice(DeviceHardwareInformation deviceHardwareInformation)
            : this(deviceHardwareInformation, Container.GetObject<IEventHub>())
        {
        }

        public StressVestUsbDevice(DeviceHardwareInformation deviceHardwareInformation, IEventHub eventHub)
        {
            _eventHub = eventHub;
            // Stays Unknown until a probe reply sets it.
            DeviceType = DeviceType.Unknown;
            ComPort = deviceHardwareInformation.ComPort;
            DeviceHardwareInformation = deviceHardwareInformation;
        }

        public string Address { get; private set; }
        public string AudioVersion { get; private set; }
        public string BootloaderVersion { get; private set; }
        public string Channel { get; private set; }
        public string ComPort { get; }
        public string ComProcessorBootloaderVersion { get; private set; }
        public string ComProcessorVersion { get; private set; }
        public DeviceHardwareInformation DeviceHardwareInformation { get; }
        public DeviceType DeviceType { get; private set; }
        /// <summary>
        /// These four have no setter and are never assigned here, so they remain null.
        /// </summary>
        public string GraphicsApplicationVersion { get; }
        public string GraphicsBootloaderVersion { get; }
        public string GraphicsImageVersion { get; }
        public string CANModemVersion { get; }
        public bool IsComDevice => !string.IsNullOrEmpty(ComPort);
        public bool IsInBootloader { get; private set; }
        public bool IsOldDeviceVersion { get; private set; }
        public bool RequiresEepromUpdate { get; private set; }
        public ISerialPortCommunicator SerialPortCommunicator { get; private set; }
        public string SoftwareVersion { get; private set; }
        public bool Has785NanoMeterLaser => false;

        /// <summary>
        /// Maps the detected type to a USB product ID: 0x80A0 for Ccm, 0x80A1 for IrTargetWired,
        /// 0x80A2 for the long list below, and 0x6001 for anything else. The default includes
        /// Unknown before detection and the SrrfRadio and InfraredModule types set by the probes.
        /// </summary>
        public ushort GetDeviceProductId()
        {
            switch (DeviceType)
            {
                case DeviceType.Ccm: return 0x80A0;
                case DeviceType.IrTargetWired: return 0x80A1;

                case DeviceType.CalnoNexGun:
                case DeviceType.IrVest:
                case DeviceType.StressX:
                case DeviceType.IrM4:
                case DeviceType.IrPistol:
                case DeviceType.IrHeadband:
                case DeviceType.IrTargetWireless:
                case DeviceType.IrM4r2:
                case DeviceType.RespawnBox:
                case DeviceType.DominationTube:
                case DeviceType.Bell:
                case DeviceType.IrBandolier:
                case DeviceType.RespawnPod:
                case DeviceType.AssaultPod:
                case DeviceType.HeroBlast:
                case DeviceType.IrPistolGaming:
                case DeviceType.IrHandGrenade:
                case DeviceType.IrM4r2_785nm:
                case DeviceType.IrPistol_785nm:
                case DeviceType.IrPistolGaming_785nm:
                case DeviceType.IrSMG:
                case DeviceType.Invictus:
                case DeviceType.BellCore:
                case DeviceType.IrShotgun:
                case DeviceType.IrSAW:
                case DeviceType.Valkyrie:
                    return 0x80A2;

                default:
                    return 0x6001;
            }
        }

        public void StartDeviceTypeFind()
        {
            // Runs as a background thread, so probing, which can block for more than a second
            // across timeouts, neither holds up the caller nor keeps the process alive.
            var thread = new Thread(FindDeviceType) { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Ends detection. It stops routing messages to the probe handlers, clears
        /// RequiresEepromUpdate on failure, and raises DeviceTypeFindComplete with the result and
        /// the current DeviceType. Subscribers run on the thread that calls this, which is the
        /// probing thread for calls from FindDeviceType.
        /// </summary>
        internal void OnDeviceTypeFindComplete(bool success)
        {
            if (SerialPortCommunicator != null)
            {
                SerialPortCommunicator.MessageReceived -= SerialPortCommunicatorMessageReceived;
            }

            // The &= keeps the flag only when detection succeeded; a failure always leaves it
            // false.
            RequiresEepromUpdate &= success;

            DeviceTypeFindComplete?.Invoke(this, new DeviceTypeFindCompleteEventArgs(success, DeviceType));
        }

        private void FindDeviceType()
        {
            // Hardware that is not a COM device is reported as failed at once, without opening
            // anything.
            if (DeviceHardwareInformation.IsComDevice)
            {
                // Opened at the console baud rate with the update-device factory. The console
                // probe below depends on this, because it changes only the baud rate.
                SerialPortCommunicator = new SerialPortCommunicator(ComPort, ConsoleDeviceBaudRate, new UpdateDeviceMessageFactory(ComPort));
                SerialPortCommunicator.MessageReceived += SerialPortCommunicatorMessageReceived;

                // On open failure, the device is reported as removed, completion is raised with
                // false, and a FailedToConnectToDeviceEventArgs is published, in that order.
                if (!SerialPortCommunicator.Open())
                {
                    DeviceType = DeviceType.Unknown;
                    SendDeviceDetectionStatus(UsbDeviceDetectionStatus.Removed);
                    OnDeviceTypeFindComplete(false);
                    _eventHub.Publish(new FailedToConnectToDeviceEventArgs(this));
                    return;
                }

                // Probes run in a fixed order, each only if the previous one failed, and each
                // successful probe raises completion itself. When none answers, the still-open
                // communicator is passed to ModeComDevice.Add and no completion is raised here.
                if (!TryFindConsoleVersionDevice())
                {
                    if (!TryFindSrrfDevice())
                    {
                        if (!TryFindInfraredDevice())
                        {
                            ModeComDevice.Add(SerialPortCommunicator);
                        }
                    }
                }
            }
            else
            {
                OnDeviceTypeFindComplete(false);
            }
        }

        private bool TryFindConsoleVersionDevice()
        {
            SerialPortCommunicator.ChangeBaudRate(ConsoleDeviceBaudRate);
            // Pauses 150 ms after the baud change before the request is sent.
            Thread.Sleep(150);
            var request = new ServerRequestConsoleVersion(SerialPortCommunicator);
            request.Send();

            // Fails on timeout, or when the reply itself reports DeviceType Unknown.
            if (!_proceedAutoReset.WaitOne(ConsoleDeviceWait) || DeviceType == DeviceType.Unknown)
            {
                return false;
            }

            OnDeviceTypeFindComplete(true);
            return true;
        }

        private void SendDeviceDetectionStatus(UsbDeviceDetectionStatus status)
        {
            _eventHub?.Publish(new UsbDeviceDetectionStatusEventArgs(status));
        }

        private bool TryFindInfraredDevice()
        {
            SerialPortCommunicator.ChangeBaudRate(InfraredDeviceBaudRate);
            // The baud rate and factory are both set here because the SRRF probe, which runs just
            // before, left them at 9600 and its own API factory.
            SerialPortCommunicator.ChangeMessageFactory(new InfraredMessageFactory());

            new ServerInfraredRequest(SerialPortCommunicator).Send();
            // Any announce within 500 ms counts as success, and HandleInfraredAnnounce has already
            // set DeviceType to InfraredModule.
            if (!_proceedAutoReset.WaitOne(500))
            { 
                return false;
            }

            OnDeviceTypeFindComplete(true);
            return true;
        }

        private bool TryFindSrrfDevice()
        {
            SerialPortCommunicator.ChangeBaudRate(SrrfDeviceBaudRate);
            SerialPortCommunicator.ChangeMessageFactory(new SrrfApiMessageFactory());

            // Enters API mode and asks for the serial number back to back, without waiting between
            // the two requests.
            new ServerApiEnterApiMode(SerialPortCommunicator).Send();
            new ServerApiSerialNumberRequest(SerialPortCommunicator).Send();

            // An acknowledge also signals the event but leaves DeviceType unchanged. Success
            // therefore needs DeviceType to be SrrfRadio, set by the serial-number handler, when
            // the wait returns.
            if (!_proceedAutoReset.WaitOne(500) || DeviceType != DeviceType.SrrfRadio)
            {
                return false;
            }

            // Leaves API mode and waits up to 500 ms for its acknowledge, ignoring a timeout. It
            // then switches to SrrfMessageFactory for later traffic.
            new ServerApiQuit(SerialPortCommunicator).Send();
            _proceedAutoReset.WaitOne(500);
            SerialPortCommunicator.ChangeMessageFactory(new SrrfMessageFactory());
            OnDeviceTypeFindComplete(true);
            return true;
        }

        private void HandleVersionMessage(BaseClientAcknowledgeVersion message)
        {
            if (message == null)
            {
                return;
            }

            // The reported type and versions are stored before Set, so the woken probe sees them.
            DeviceType = message.DeviceType;
            BootloaderVersion = message.BootloaderVersion;
            SoftwareVersion = message.SoftwareVersion;
            IsInBootloader = message.IsInBootloader;
            _proceedAutoReset.Set();
        }

        private void HandleInfraredAnnounce(ClientAnnounce message)
        {
            if (message == null)
            {
                return;
            }

            DeviceType = DeviceType.InfraredModule;
            RequiresEepromUpdate = false;
            _proceedAutoReset.Set();
        }

        private void HandleSrrfAcknowledge(ClientApiAcknowledge message)
        {
            if (message == null)
            {
                return;
            }

            _proceedAutoReset.Set();
        }

        private void HandleSrrfSerialNumberResponse(ClientApiSerialNumberResponse message)
        {
            if (message == null)
            {
                return;
            }

            DeviceType = DeviceType.SrrfRadio;
            RequiresEepromUpdate = false;
            Address = message.EsnAsString;
            // The serial number also becomes the communicator's HostAddress.
            SerialPortCommunicator.HostAddress = Address;

            _proceedAutoReset.Set();
        }

        private void SerialPortCommunicatorMessageReceived(ISerialMessage obj)
        {
            // Each handler receives the message cast with as, so a handler whose type does not
            // match gets null and returns at once.
            HandleVersionMessage(obj as BaseClientAcknowledgeVersion);
            HandleSrrfSerialNumberResponse(obj as ClientApiSerialNumberResponse);
            HandleSrrfAcknowledge(obj as ClientApiAcknowledge);
            HandleInfraredAnnounce(obj as ClientAnnounce);
        }
    }
}
