using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using TalroDor.Common.Constants;
using TalroDor.Common.Helpers;
using TalroDor.Common.Interfaces;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Desktop.ViewModels.Shows;
using TalroDor.Web.Data.Client;
using PelbeNo.Common;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Services;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.RFID;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using TalroDor.Web.Data.TransferModels;
using TalroDor.Common.EventArguments;

namespace TalroDor.Desktop.ViewModels
{
    public partial class UpdateDeviceViewModel : IceSubPageViewModel<UpdateDeviceViewModel>, IUpdateUsbDeviceFactoryContext
    {
        #region Private fields

        /// <summary>
        /// Shown as both the application and bootloader version for device types in
        /// _staticDeviceTypes, instead of whatever those devices report.
        /// </summary>
        private const string DefaultVersion = "1.0";

        /// <summary>
        /// Inserted into the manual bootloader instructions when the device is a
        /// CommandCenterModule.
        /// </summary>
        private const string CommandCenterModule = "CCM";

        /// <summary>
        /// Its placeholder takes DisplayResources.And for Fan devices, and the result is itself
        /// inserted into DisplayResources.ManualBootloaderUpdate.
        /// </summary>
        private const string ManualBootloaderUpdateFormat = "Sync {0} Select";

        /// <summary>
        /// Taken from the builder, which by default resolves it from Container; exposed to
        /// subclasses.
        /// </summary>
        protected readonly IRetrieveUpdateFileService RetrieveUpdateFileService;

        /// <summary>
        /// Communicator for serial port messages.
        /// </summary>
        public readonly IUsbHidCommunicator UsbHidCommunicator;

        /// <summary>
        /// Communicator for ethernet port messages.
        /// </summary>
        public readonly ITcpCommunicator TcpCommunicator;

        /// <summary>
        /// Stored from the builder; unlike the serial, USB HID and TCP communicators it gets no
        /// lost-connection handler here.
        /// </summary>
        public IRfidCommunicator RfidCommunicator;

        /// <summary>
        /// Updater for the current update run; UpdateDevice recreates it on every update, and it is
        /// unhooked and disposed after a finished update or a lost non-TCP connection.
        /// </summary>
        private UpdateUsbDevice _updateUsbDevice;

        /// <summary>
        /// Created unsignaled; SendClientInfoRequest blocks on it for up to 3 s, and
        /// OnClientInfoResponse releases it when a reply for this device's com port arrives.
        /// </summary>
        private readonly AutoResetEvent _autoResetEventServerInfo;

        /// <summary>
        /// Web api service.
        /// </summary>
        private readonly IWebApiService _webApiService;

        /// <summary>
        /// Service to notify the user of connected devices.
        /// </summary>
        private readonly INotificationService _notificationService;

        /// <summary>
        /// Interface for the lighting service.
        /// </summary>
        public readonly ILightingService LightingService;

        /// <summary>
        /// Flag indicating if a comport can update a device.
        /// </summary>
        private bool CanUpdateDevice()
        {
            // Can-execute test of UpdateDeviceCommand, so every condition must hold: no manual
            // bootloader step, no update running, a type outside _staticDeviceTypes, a version
            // that may be applied, and a settings view model that is either absent or allows
            // updating.
            return !RequiresManualBootloaderUpdate &&
                    !IsUpdating &&
                    UpdatableDeviceType &&
                    CanApplyVersionToDevice &&
                    (ConfigurableDeviceViewModel == null || ConfigurableDeviceViewModel.CanUpdate);
        }

        /// <summary>
        /// Created unsignaled; InitConnectedDevice waits on it, and
        /// ConfigurableDeviceViewModel_InitComplete sets it when the settings view model finishes
        /// initialising.
        /// </summary>
        private readonly AutoResetEvent _autoResetEvent;

        /// <summary>
        /// 10 000 ms, so a device that has not signalled init completion within 10 seconds triggers
        /// the ErrorInitDevice notification.
        /// </summary>
        private const int WaitMillisecondsBeforeDeviceInitFailure = 10000;

        /// <summary>
        /// Types listed here make UpdatableDeviceType false, which disables UpdateDeviceCommand and
        /// makes UpdateDeviceInformation show DefaultVersion for the application and bootloader.
        /// </summary>
        private readonly DeviceType[] _staticDeviceTypes =
        {
            DeviceType.KeypadSingleButton,
            DeviceType.KeypadDualButton,
            DeviceType.Pyrotechnics,
            DeviceType.WallMount,
            DeviceType.PolymerTile,
            DeviceType.AlphaNumeric,
            DeviceType.GameController,
            DeviceType.WaterMaskAlphaNumeric,
            DeviceType.WirelessPhoneTx,
            DeviceType.WirelessPhoneRx,
            DeviceType.MotorRotationSimulator,
            DeviceType.KatanaSim,
            DeviceType.Laser,
            DeviceType.LedDisplay,
            DeviceType.AlphaNumericTimer
        };

        #endregion

        #region Builder

        /// <summary>
        /// Entry point for creating the view model: callers chain the Set methods on the returned
        /// builder and finish with Build.
        /// </summary>
        public static Builder MakeBuilder(IDeviceSoftwareInformation deviceSoftwareInformation)
        {
            var builder = new Builder(deviceSoftwareInformation);
            return builder;
        }

        /// <summary>
        /// Collects the dependencies for the protected constructor; each setter returns the same
        /// builder so calls can be chained.
        /// </summary>
        public class Builder
        {
            #region Constructors / Destructors / Factories

            /// <summary>
            /// Resolves the update-file, web API and notification services from Container and
            /// passes them to the full constructor.
            /// </summary>
            public Builder(IDeviceSoftwareInformation deviceSoftwareInformation) :
                this(deviceSoftwareInformation, Container.GetObject<IRetrieveUpdateFileService>(), 
                    Container.GetObject<IWebApiService>(), Container.GetObject<INotificationService>())
            {
                
            }

            /// <summary>
            /// Only the device information and the three services are fixed here; communicators,
            /// addresses and the unassign command stay null until their setters run.
            /// </summary>
            public Builder(IDeviceSoftwareInformation deviceSoftwareInformation,
                IRetrieveUpdateFileService retrieveUpdateFileService, IWebApiService webApiService,
                INotificationService notificationService)
            {
                DeviceSoftwareInformation = deviceSoftwareInformation;
                RetrieveUpdateFileService = retrieveUpdateFileService;
                WebApiService = webApiService;
                NotificationService = notificationService;
            }

            #endregion

            #region Properties

            public string MacAddress { get; private set; }

            public ICommand UnassignDeviceCommand { get; private set; }

            public IDeviceSoftwareInformation DeviceSoftwareInformation { get; }

            public IRetrieveUpdateFileService RetrieveUpdateFileService { get; }

            public IWebApiService WebApiService { get; }

            public ISerialPortCommunicator SerialPortCommunicator { get; private set; }

            public IUsbHidCommunicator UsbHidCommunicator { get; private set; }

            public ITcpCommunicator TcpCommunicator { get; private set; }

            public IRfidCommunicator RfidCommunicator { get; private set; }

            public string IpAddress { get; private set; }

            public INotificationService NotificationService { get; }

            #endregion

            public Builder SetTcpCommunicator(ITcpCommunicator tcpCommunicator)
            {
                TcpCommunicator = tcpCommunicator;

                // IP and MAC are copied from the communicator, so a later SetIpAddress or
                // SetMacAddress call overrides them, while an earlier one is overwritten.
                IpAddress = tcpCommunicator.HostName;
                MacAddress = tcpCommunicator.MacAddress;

                return this;
            }

            public Builder SetMacAddress(string macAddress)
            {
                MacAddress = macAddress;
                return this;
            }

            public Builder SetIpAddress(string ipAddress)
            {
                IpAddress = ipAddress;
                return this;
            }

            public Builder SetUnassignDeviceCommand(ICommand command)
            {
                UnassignDeviceCommand = command;
                return this;
            }

            public Builder SetRfidCommunicator(IRfidCommunicator rfidCommunicator)
            {
                RfidCommunicator = rfidCommunicator;

                // Like SetTcpCommunicator, this overwrites any IP and MAC set before it, so call
                // order decides which values reach the view model.
                IpAddress = rfidCommunicator.IpAddress;
                MacAddress = rfidCommunicator.MacAddress;

                return this;
            }

            public Builder SetUsbHidCommunicator(IUsbHidCommunicator usbHidCommunicator)
            {
                UsbHidCommunicator = usbHidCommunicator;
                return this;
            }

            public Builder SetSerialPortCommunicator(ISerialPortCommunicator serialPortCommunicator)
            {
                SerialPortCommunicator = serialPortCommunicator;
                return this;
            }

            //This is necessary to make life easier for the client
            public UpdateDeviceViewModel Build()
            {
                // Hands the whole builder to the protected constructor, which reads every property
                // from it.
                return new UpdateDeviceViewModel(this);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Takes the services and communicators the builder gathered; only the communicators that
        /// were set get a lost-connection handler.
        /// </summary>
        protected UpdateDeviceViewModel(Builder builder)
        {
            RetrieveUpdateFileService = builder.RetrieveUpdateFileService;
            _webApiService = builder.WebApiService;
            _notificationService = builder.NotificationService;
            SerialPortCommunicator = builder.SerialPortCommunicator;
            UsbHidCommunicator = builder.UsbHidCommunicator;
            TcpCommunicator = builder.TcpCommunicator;
            RfidCommunicator = builder.RfidCommunicator;
            IpAddress = builder.IpAddress;
            MacAddress = builder.MacAddress;
            UnassignDeviceCommand = builder.UnassignDeviceCommand;
            // Both events start unsignaled, so the waits in InitConnectedDevice and
            // SendClientInfoRequest block until a callback calls Set or the timeout passes.
            _autoResetEvent = new AutoResetEvent(false);
            _autoResetEventServerInfo = new AutoResetEvent(false);
            // Created empty here so the change-log view can bind to it before
            // LoadChangeLogFromWebApi fills it.
            ChangeLogVersions = new ConcurrentObservableCollection<ChangeLogVersion>();

            // Must run before the steps below: it sets DeviceType, which the convert view model,
            // the lost-connection handlers and IsInitSupportedWithDeviceType read.
            UpdateDeviceInformation(builder.DeviceSoftwareInformation);

            // The serial and USB HID handlers remove themselves on the first loss, so each of
            // those connections is reported once.
            if (SerialPortCommunicator != null) SerialPortCommunicator.LostPortConnection += OnLostSerialPortConnection;
            if (UsbHidCommunicator != null) UsbHidCommunicator.LostPortConnection += OnLostUsbHidConnection;
            if (TcpCommunicator != null) TcpCommunicator.LostPortConnection += OnLostTcpCommunicatorConnection;

            // UpdateDeviceCommand and ShowChangeLogsCommand recompute whether they can run through
            // CanUpdateDevice and CanShowChangeLogs, which read IsUpdating and the version checks.
            UpdateDeviceCommand = new RelayCommand(UpdateDevice, x => CanUpdateDevice());
            DisconnectDeviceCommand = new RelayCommand(x => DisconnectDevice());
            ShowChangeLogsCommand = new RelayCommand(ShowChangeLogs, x => CanShowChangeLogs());

            // Must come before the IsConvertable check on the next statement, which reads the view
            // model created here.
            LoadConvertDeviceViewModel();
            // SendClientInfoRequest waits up to three seconds for the reply, so it runs on a pool
            // thread; only a convertible serial device is asked for its Zigbee address.
            if (ConvertDeviceViewModel.IsConvertable && SerialPortCommunicator != null)
                ThreadPool.QueueUserWorkItem(x => EventHubBinder<ClientInfoResponse>.Bind(SendClientInfoRequest, OnClientInfoResponse));

            // The device's settings page is built and read as soon as the device is known.
            SetupConfigurableDeviceViewModel();
            RefreshConfigurableDeviceViewModel();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Command to update the selected device.
        /// </summary>
        public ICommand UpdateDeviceCommand
        {
            // Like the other bound properties here, the value is held through GetValue and
            // SetValue of the base view model and not in a field of its own.
            get { return GetValue<ICommand>(c => c.UpdateDeviceCommand); }
            set { SetValue(c => c.UpdateDeviceCommand, value); }
        }

        public ICommand UnassignDeviceCommand
        {
            get { return GetValue<ICommand>(c => c.UnassignDeviceCommand); }
            set { SetValue(c => c.UnassignDeviceCommand, value);  }
        }

        public ICommand DisconnectDeviceCommand
        {
            get { return GetValue<ICommand>(c => c.DisconnectDeviceCommand); }
            set { SetValue(c => c.DisconnectDeviceCommand, value); }
        }

        public IConfigurableDeviceViewModel ConfigurableDeviceViewModel
        {
            get { return GetValue<IConfigurableDeviceViewModel>(c => c.ConfigurableDeviceViewModel); }
            set { SetValue(c => c.ConfigurableDeviceViewModel, value); }
        }

        public string DeviceApplicationVersion
        {
            get { return GetValue<string>(c => c.DeviceApplicationVersion); }
            set
            {
                // Only the string is stored here; the listed members are computed from
                // DeviceSoftwareInformation, and naming them makes the view read them again.
                SetValue(c => c.DeviceApplicationVersion, value,
                    c => c.RequiresUpdate, c => c.UpdateButtonText, c => c.DisplayUpToDate, c => c.StatusMessage);
            }
        }

        public string DeviceBootloaderVersion
        {
            get { return GetValue<string>(c => c.DeviceBootloaderVersion); }
            set
            {
                SetValue(c => c.DeviceBootloaderVersion, value,
                    c => c.RequiresUpdate, c => c.UpdateButtonText,  c => c.StatusMessage);
            }
        }

        public string DeviceGraphicsApplicationVersion
        {
            get { return GetValue<string>(c => c.DeviceGraphicsApplicationVersion); }
            set
            {
                SetValue(c => c.DeviceGraphicsApplicationVersion, value,
                    c => c.RequiresUpdate, c => c.UpdateButtonText, c => c.DisplayUpToDate, c => c.StatusMessage);
            }
        }

        public string DeviceGraphicsBootloaderVersion
        {
            get { return GetValue<string>(c => c.DeviceGraphicsBootloaderVersion); }
            set
            {
                SetValue(c => c.DeviceGraphicsBootloaderVersion, value,
                    c => c.RequiresUpdate, c => c.UpdateButtonText,c => c.DisplayUpToDate, c => c.StatusMessage);
            }
        }

        public string DeviceGraphicsImageVersion
        {
            get { return GetValue<string>(c => c.DeviceGraphicsImageVersion); }
            set
            {
                SetValue(c => c.DeviceGraphicsImageVersion, value,
                    c => c.RequiresUpdate, c => c.UpdateButtonText, c => c.DisplayUpToDate, c => c.StatusMessage);
            }
        }

        public string DeviceAudioVersion
        {
            get { return GetValue<string>(c => c.DeviceAudioVersion); }
            set
            {
                SetValue(c => c.DeviceAudioVersion, value,
                    c => c.RequiresUpdate, c => c.UpdateButtonText, c => c.DisplayUpToDate, c => c.StatusMessage);
            }
        }

        public string DeviceComProcessorVersion
        {
            get { return GetValue<string>(c => c.DeviceComProcessorVersion); }
            set
            {
                SetValue(c => c.DeviceComProcessorVersion, value,
                    c => c.RequiresUpdate, c => c.UpdateButtonText, c => c.DisplayUpToDate, c => c.StatusMessage);
            }
        }

        public string DeviceCANModemVersion
        {
            get { return GetValue<string>(c => c.DeviceCANModemVersion); }
            set
            {
                SetValue(c => c.DeviceCANModemVersion, value,
                    c => c.RequiresUpdate, c => c.UpdateButtonText, c => c.DisplayUpToDate, c => c.StatusMessage);
            }
        }

        /// <summary>
        /// Set in UpdateDeviceInformation, where Laser, AirCannon and Melee devices count as having
        /// this laser even if the device does not report it.
        /// </summary>
        public bool Has785NanoMeterLaser
        {
            get { return GetValue<bool>(c => c.Has785NanoMeterLaser); }
            set { SetValue(c => c.Has785NanoMeterLaser, value); }
        }

        public string IpAddress
        {
            get => GetValue<string>(c => c.IpAddress);
            set => SetValue(c => c.IpAddress, value);
        }

        public string MacAddress
        {
            get => GetValue<string>(c => c.MacAddress);
            set => SetValue(c => c.MacAddress, value);
        }

        /// <summary>
        /// Only network-attached types (WirelessInterfaceDevice, EthernetCommandCenterModule,
        /// WiFiAlphaNumeric, Katana) show an IP address; DisplayMacAddress uses the same four
        /// types.
        /// </summary>
        public bool DisplayIpAddress
        {
            get
            {
                return DeviceType == DeviceType.WirelessInterfaceDevice ||
                       DeviceType == DeviceType.EthernetCommandCenterModule ||
                       DeviceType == DeviceType.WiFiAlphaNumeric ||
                       DeviceType == DeviceType.Katana;
            }
        }

        public bool DisplayMacAddress
        {
            get
            {
                return DeviceType == DeviceType.WirelessInterfaceDevice ||
                       DeviceType == DeviceType.EthernetCommandCenterModule ||
                       DeviceType == DeviceType.WiFiAlphaNumeric ||
                       DeviceType == DeviceType.Katana;
            }
        }

        public bool DisplayGraphicsApplicationVersion => DeviceType == DeviceType.GameController;

        public bool DisplayGraphicsBootloaderVersion => DeviceType == DeviceType.GameController;

        public bool DisplayGraphicsImageVersion => DeviceType == DeviceType.WaterMask ||
                                                   DeviceType == DeviceType.GameController;

        public bool DisplayAudioVersion => DeviceType == DeviceType.WaterMask
                                            || DeviceType == DeviceType.WierlessPhoneTxRx
                                            || DeviceType == DeviceType.GameController
                                            || DeviceType == DeviceType.WirelessPhoneTx
                                            || DeviceType == DeviceType.WirelessPhoneRx
                                            || DeviceType == DeviceType.LedDisplay;

        public bool DisplayComProcessorVersion => DeviceType == DeviceType.WaterMask
                                                  || DeviceType == DeviceType.CommandCenterModule
                                                  || DeviceType == DeviceType.KeypadDualButton;

        /// <summary>
        /// Shown for every type except the six listed; for example a KeypadSingleButton shows a
        /// bootloader version, a WaterMask does not.
        /// </summary>
        public bool DisplayBootloaderVersion => DeviceType != DeviceType.WaterMask 
                                                && DeviceType != DeviceType.KatanaSim 
                                                && DeviceType != DeviceType.MotorRotationSimulator 
                                                && DeviceType != DeviceType.EthernetCommandCenterModule
                                                && DeviceType != DeviceType.WiFiAlphaNumeric
                                                && DeviceType != DeviceType.JsonMirrorFrieldPiece;

        public bool DisplayCANModemVersion => DeviceType == DeviceType.GameController;
        
        public DeviceType DeviceType
        {
            get { return GetValue<DeviceType>(c => c.DeviceType); }
            set
            {
                // Setting the type also raises change notifications for the listed members that
                // are computed from it, so their bindings refresh.
                SetValue(c => c.DeviceType, value,x => x.DisplayName, c => c.UpdatableDeviceType, c => c.DisplayGraphicsImageVersion,
                    c => c.DisplayAudioVersion, c => c.DisplayComProcessorVersion, c => c.DisplayName,
                    c => c.CanUpdateDeviceType);
            }
        }

        /// <summary>
        /// Plain property copied from the device information; when true,
        /// RefreshConfigurableDeviceViewModel skips initialising the device.
        /// </summary>
        public bool IsInBootloader { get; set; }

        //used in the ui to set updatable device types
        public bool UpdatableDeviceType => !_staticDeviceTypes.Contains(DeviceSoftwareInformation.DeviceType);

        /// <summary>
        /// Reads are capped at 1, so a stored value of 1.2 is shown as 1 while the stored value
        /// stays 1.2.
        /// </summary>
        public double UpdateProgressPercent
        {
            get { return Math.Min(1, GetValue<double>(c => c.UpdateProgressPercent)); }
            set { SetValue(c => c.UpdateProgressPercent, value); }
        }

        public int CurrentUpdateCount
        {
            get { return GetValue<int>(c => c.CurrentUpdateCount); }
            set
            {
                SetValue(c => c.CurrentUpdateCount, value, c => c.UpdateCountDisplayString, c => c.StatusMessage);
            }
        }

        public int TotalUpdateCount
        {
            get { return GetValue<int>(c => c.TotalUpdateCount); }
            set
            {
                SetValue(c => c.TotalUpdateCount, value, c => c.UpdateCountDisplayString, c => c.StatusMessage);
            }
        }

        public string ComPort => SerialPortCommunicator?.ComPort;

        public bool IsUpdating
        {
            get { return GetValue<bool>(c => c.IsUpdating); }
            set
            {
                SetValue(c => c.IsUpdating, value,
                    c => c.RequiresUpdate, c => c.UpdateButtonText, c => c.UpdateButtonText, 
                    c => c.DisplayUpToDate, c => c.StatusMessage);
            }
        }

        /// <summary>
        /// Delegates to VersionValidationUtility with the current DeviceSoftwareInformation; when
        /// true, CanUpdateDevice is false and the update command stays disabled.
        /// </summary>
        public bool RequiresManualBootloaderUpdate
        { 
            get => VersionValidationUtility.RequiresManualBootloaderUpdate(DeviceSoftwareInformation); }

        public bool RequiresBootloaderUpdate => VersionValidationUtility.RequiresBootloaderUpdate(DeviceSoftwareInformation);

        public bool RequiresSpecialInstructions
        {
            get
            {
                // True only for a KeypadDualButton whose bootloader needs updating;
                // RequiresSpecialInstructionsDisplay supplies the matching text.
                var requiresSpecialInstructions = DeviceSoftwareInformation != null &&
                DeviceSoftwareInformation.DeviceType == DeviceType.KeypadDualButton &&
                VersionValidationUtility.RequiresBootloaderUpdate(DeviceSoftwareInformation);

                return requiresSpecialInstructions;
            }
        }

        public virtual bool RequiresUpdate
        {
            get
            {
                // VersionValidationUtility returns a flag value; any non-zero flag means at least
                // one component is out of date.
                var requiresUpdateFlags = VersionValidationUtility.RequiresUpdate(DeviceSoftwareInformation);
                return requiresUpdateFlags != 0;
            }
        }

        public bool DisplayUpToDate => !RequiresUpdate && !IsUpdating;

        public string UpdateCountDisplayString => DisplayResources.UpdateDeviceCounterDisplayString.FormatWith(
            CurrentUpdateCount,TotalUpdateCount);

        public string StatusMessage
        {
            get
            {
                // Checked first, so a device that could be downgraded, or cannot take the
                // available version, shows FutureVersion even if RequiresUpdate is also true.
                if (CanDowngrade || !CanApplyVersionToDevice)
                {
                    return DisplayResources.FutureVersion;
                }

                if (RequiresUpdate)
                {
                    return DisplayResources.OutOfDate;
                }

                return DisplayResources.UpToDate;
            }
        }

        public string RequiresManualBootloaderDisplay
        {
            get
            {
                switch (DeviceType)
                {
                    case DeviceType.CommandCenterModule:
                        // Each case fills the placeholder in
                        // DisplayResources.ManualBootloaderUpdate with the control to use; types
                        // with no case get an empty string.
                        return DisplayResources.ManualBootloaderUpdate.FormatWith(CommandCenterModule);
                    case DeviceType.Firearm:
                    case DeviceType.Rifle:
                        return DisplayResources.ManualBootloaderUpdate.FormatWith(DisplayResources.RifleTrigger);
                    case DeviceType.Fan:
                        // For Fan the text is nested: DisplayResources.And fills
                        // ManualBootloaderUpdateFormat, and that result fills
                        // DisplayResources.ManualBootloaderUpdate.
                        return DisplayResources.ManualBootloaderUpdate.FormatWith(
                            ManualBootloaderUpdateFormat.FormatWith(DisplayResources.And));
                }
                return string.Empty;
            }
        }

        public string RequiresSpecialInstructionsDisplay
        {
            get
            {
                switch (DeviceType)
                {
                    case DeviceType.KeypadDualButton:
                        return DisplayResources.LegacyPgUpgradeInstructionsDisplay;
                }
                return string.Empty;
            }
        }

        public virtual string UpdateButtonText
        {
            get
            {
                // Priority order: Updating, then Downgrade, then Update, then "--" when the
                // version cannot be applied, and otherwise ReapplyUpdate.
                if (IsUpdating)
                {
                    return DisplayResources.Updating;
                }

                if (CanDowngrade)
                {
                    return DisplayResources.Downgrade;
                }

                if (RequiresUpdate)
                {
                    return DisplayResources.Update;
                }

                if (!CanApplyVersionToDevice)
                {
                    return "--";
                }

                return DisplayResources.ReapplyUpdate;
            }
        }

        public ConcurrentObservableCollection<ChangeLogVersion> ChangeLogVersions
        {
            get { return GetValue<ConcurrentObservableCollection<ChangeLogVersion>>(c => c.ChangeLogVersions); }
            set { SetValue(c => c.ChangeLogVersions, value); }
        }

        /// <summary>
        /// Forced to false while an update runs, so during an update StatusMessage and
        /// UpdateButtonText do not take the downgrade branch.
        /// </summary>
        public bool CanDowngrade => !IsUpdating && VersionValidationUtility.HasSoftwareDowngrade(DeviceSoftwareInformation);

        public bool CanApplyVersionToDevice => VersionValidationUtility.CanApplyUpdate(DeviceSoftwareInformation);

        public ConvertDeviceViewModel ConvertDeviceViewModel
        {
            get { return GetValue<ConvertDeviceViewModel>(c => ConvertDeviceViewModel); }
            set { SetValue(c => c.ConvertDeviceViewModel, value); }
        }

        /// <summary>
        /// True when the DeviceType enum value carries ConsoleSupportAttribute.
        /// </summary>
        public bool IsConsoleDevice => DeviceType.HasAttribute(typeof(ConsoleSupportAttribute));

        public override string DisplayName
        {
            get
            {
                return DeviceType.ToName();
            }
        }

        /// <summary>
        /// A separate whitelist from _staticDeviceTypes; CanUpdateDevice does not consult it.
        /// </summary>
        public bool CanUpdateDeviceType
        {
            get
            {
                switch (DeviceType)
                {
                    case DeviceType.KeypadDualButton:
                    case DeviceType.CommandCenterModule:
                    case DeviceType.KeypadSingleButton:
                    case DeviceType.Rifle:
                    case DeviceType.Melee:
                    case DeviceType.PolymerTile:
                    case DeviceType.AlphaNumeric:
                    case DeviceType.WaterMaskAlphaNumeric:
                    case DeviceType.GameController:
                    case DeviceType.Firearm:
                    case DeviceType.Fan:
                    case DeviceType.InFieldIndicator:
                    case DeviceType.TarBreakerHealer:
                    case DeviceType.PrimaryBattery:
                    case DeviceType.SecondaryBattery:
                    case DeviceType.ResupplyBattery:
                    case DeviceType.ChestPlate:
                    case DeviceType.ChestPlateBuzzer:
                    case DeviceType.AlphaNumericTimer:
                    case DeviceType.AmmoBox:
                    case DeviceType.AirCannon:
                    case DeviceType.WierlessPhoneTxRx:
                    case DeviceType.WirelessPhoneTx:
                    case DeviceType.WirelessPhoneRx:
                    case DeviceType.Laser:
                    case DeviceType.LedDisplay:
                    case DeviceType.WaterMask:
                    case DeviceType.WallMount:
                    case DeviceType.Grenade:
                    case DeviceType.Beacon:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool ShowIcon => DeviceType != DeviceType.WallMount && DeviceType != DeviceType.WirelessInterfaceDevice
                                && DeviceType != DeviceType.EthernetCommandCenterModule;
        
        /// <summary>
        /// Connected only for WirelessInterfaceDevice, EthernetCommandCenterModule and
        /// WiFiAlphaNumeric; DisconnectDevice acts only on devices whose icon is Disconnected.
        /// </summary>
        public override MenuDisplayIcon DisplayIcon => DeviceType == DeviceType.WirelessInterfaceDevice || DeviceType == DeviceType.EthernetCommandCenterModule || DeviceType == DeviceType.WiFiAlphaNumeric ? MenuDisplayIcon.Connected : MenuDisplayIcon.Disconnected;

        public bool IsChangeLogEnabled
        {
            get { return GetValue<bool>(c => IsChangeLogEnabled); }
            set { SetValue(c => c.IsChangeLogEnabled, value); }
        }

        public bool IsChangeLogVisible
        {
            get { return GetValue<bool>(c => IsChangeLogVisible); }
            set { SetValue(c => c.IsChangeLogVisible, value); }
        }

        public string ChangeLogStatus
        {
            get { return GetValue<string>(c => ChangeLogStatus); }
            set { SetValue(c => c.ChangeLogStatus, value); }
        }

        public ICommand ShowChangeLogsCommand
        {
            get { return GetValue<ICommand>(c => ShowChangeLogsCommand); }
            set { SetValue(c => c.ShowChangeLogsCommand, value); }
        }

        public bool DisplayVisibleSerialNumber
        {
            get => DeviceType != DeviceType.KatanaSim &&
                   DeviceType != DeviceType.KatanaSim &&
                   DeviceType != DeviceType.Pyrotechnics &&
                   DeviceType != DeviceType.ChestPlate &&
                   DeviceType != DeviceType.Empty;
        }

        public string SerialNumber
        {
            // Read through the settings view model, so it is null until
            // SetupConfigurableDeviceViewModel has built one;
            // OnConfigurableDeviceViewModelPropertyChanged raises its change notification.
            get => ConfigurableDeviceViewModel?.SerialNumber;
        }

        public ISerialPortCommunicator SerialPortCommunicator { get; }

        #endregion

        public IDeviceSoftwareInformation DeviceSoftwareInformation { get; private set; }

        public void DisconnectDevice()
        {
            // The three network types with a Connected icon are never closed here; for the rest,
            // only an open serial port is closed and then disposed.
            if (DisplayIcon != MenuDisplayIcon.Disconnected)
            {
                return;
            }

            if (SerialPortCommunicator == null || !SerialPortCommunicator.IsPortOpen)
            {
                return;
            }

            SerialPortCommunicator.Close();
            SerialPortCommunicator.Dispose();
        }

        public void SetupConfigurableDeviceViewModel()
        {
            // Runs at most once per view model; a later call keeps the existing settings view
            // model and its subscription.
            if (ConfigurableDeviceViewModel != null)
            {
                return;
            }

            // The factory may return null for types that have no settings view model, in which
            // case no subscription is made.
            ConfigurableDeviceViewModel = ConfigurableDeviceViewModelFactory.Build(this);

            if (ConfigurableDeviceViewModel != null)
            {
                ConfigurableDeviceViewModel.PropertyChanged += OnConfigurableDeviceViewModelPropertyChanged;
            }
        }

        private void ConfigurableDeviceViewModel_InitComplete(object sender, EventArgs e)
        {
            // Throws when the sender is not an IConfigurableDeviceViewModel, because its
            // DeviceName is needed for the notification.
            var deviceViewModel = sender as IConfigurableDeviceViewModel;
            if (deviceViewModel == null)
            {
                throw new NullReferenceException();
            }

            // Releases the 10 s wait in InitConnectedDevice, so no init-failure error is shown.
            _autoResetEvent.Set();

            // Unsubscribing keeps a later refresh from signalling and notifying twice;
            // RefreshConfigurableDeviceViewModel subscribes again each time it starts an init.
            deviceViewModel.InitComplete -= ConfigurableDeviceViewModel_InitComplete;

            // The notification carries OpenDevicePage, so acting on it switches the UI to this
            // device's page.
            _notificationService.Add(DisplayResources.DeviceConnectedFormat.FormatWith(deviceViewModel.DeviceName,
                DisplayName), OpenDevicePage);
        }

        private void OpenDevicePage()
        {
            if (ChangeSubPageCommand != null)
            {
                ChangeSubPageCommand.Execute(this);
            }
        }

        public void RefreshConfigurableDeviceViewModel()
        {
            // Network-attached types and devices in bootloader mode are never initialised here,
            // and without a settings view model there is nothing to initialise.
            if (ConfigurableDeviceViewModel == null || !IsInitSupportedWithDeviceType() || IsInBootloader)
            {
                return;
            }

            // The handler is attached before the pool work is queued, so a completion raised
            // during Refresh is not missed.
            ConfigurableDeviceViewModel.InitComplete += ConfigurableDeviceViewModel_InitComplete;

            ThreadPool.QueueUserWorkItem(InitConnectedDevice);
        }

        private bool IsInitSupportedWithDeviceType()
        {
            return !DeviceType.Equals(DeviceType.WirelessInterfaceDevice) && !DeviceType.Equals(DeviceType.EthernetCommandCenterModule) &&
                !DeviceType.Equals(DeviceType.WiFiAlphaNumeric) && !DeviceType.Equals(DeviceType.Katana)
                && !DeviceType.Equals(DeviceType.JsonMirrorFrieldPiece);
        }

        private void InitConnectedDevice(object state)
        {
            // Refresh starts initialisation; completion arrives through InitComplete, which sets
            // _autoResetEvent, while this thread waits up to 10 s.
            ConfigurableDeviceViewModel.Refresh(false, false);
            bool simulated = _autoResetEvent.WaitOne(WaitMillisecondsBeforeDeviceInitFailure);
            // On timeout the handler is removed so a late completion does not also notify, and an
            // error notification that opens the device page is shown.
            if (!simulated)
            {
                ConfigurableDeviceViewModel.InitComplete -= ConfigurableDeviceViewModel_InitComplete;
                _notificationService.Error(DisplayResources.ErrorInitDevice, OpenDevicePage);
            }
        }

        private void UpdateDeviceInformation(IDeviceSoftwareInformation deviceInformation)
        {
            // Assigned first because UpdatableDeviceType reads
            // DeviceSoftwareInformation.DeviceType in the next lines.
            DeviceSoftwareInformation = deviceInformation;

            // Types outside _staticDeviceTypes, and WirelessInterfaceDevice, show their reported
            // software version; for example a KeypadSingleButton shows "1.0" whatever it reports.
            DeviceApplicationVersion = UpdatableDeviceType || DeviceSoftwareInformation.DeviceType == DeviceType.WirelessInterfaceDevice ? DeviceSoftwareInformation.SoftwareVersion : DefaultVersion;
            DeviceBootloaderVersion = UpdatableDeviceType ? DeviceSoftwareInformation.BootloaderVersion : DefaultVersion;

            DeviceGraphicsApplicationVersion = deviceInformation.GraphicsApplicationVersion;
            DeviceGraphicsBootloaderVersion = deviceInformation.GraphicsBootloaderVersion;
            DeviceGraphicsImageVersion = deviceInformation.GraphicsImageVersion;
            DeviceAudioVersion = deviceInformation.AudioVersion;
            DeviceComProcessorVersion = deviceInformation.ComProcessorVersion;
            DeviceCANModemVersion = deviceInformation.CANModemVersion;
            Has785NanoMeterLaser = deviceInformation.Has785NanoMeterLaser ||
                                   deviceInformation.DeviceType == DeviceType.Laser ||
                                   deviceInformation.DeviceType == DeviceType.AirCannon ||
                                   deviceInformation.DeviceType == DeviceType.Melee;
            // Set after all the versions so its dependent notifications see the new values;
            // IsInBootloader is a plain property and raises no notification.
            DeviceType = DeviceSoftwareInformation.DeviceType;
            IsInBootloader = deviceInformation.IsInBootloader;
        }

        protected virtual void UpdateDevice(object o)
        {
            // Builds a fresh updater with its handlers each time; when the factory returns null,
            // nothing starts and IsUpdating stays false.
            InitializeUsbDeviceUpdate();
            if (_updateUsbDevice == null)
            {
                return;
            }

            // Setting IsUpdating disables the update and change-log commands through their
            // can-execute checks; the converter stays disabled until OnUpdateComplete re-enables
            // it.
            IsUpdating = true;
            ConvertDeviceViewModel.Disable();
            _updateUsbDevice.Update();
        }

        private void OnLostSerialPortConnection(object sender, PortConnectionEventArgs args)
        {
            // Unsubscribed first so the loss is reported once even if the port raises the event
            // again.
            SerialPortCommunicator.LostPortConnection -= OnLostSerialPortConnection;
            OnLostConnection();
        }

        private void OnLostUsbHidConnection(object sender, HidDeviceConnectionEventArgs args)
        {
            UsbHidCommunicator.LostPortConnection -= OnLostUsbHidConnection;
            OnLostConnection();
        }

        private void OnLostTcpCommunicatorConnection(object sender, TcpCcm tcpCcm)
        {
            OnLostConnection();
        }

        /// <summary>
        /// Shows a disconnect error and publishes DeviceConnectionLostEventArgs on EventHub for any
        /// listeners.
        /// </summary>
        private void OnLostConnection()
        {
            // Prefers the settings view model's device name; without one, the type name is used
            // twice in the message.
            var deviceName = ConfigurableDeviceViewModel != null ? ConfigurableDeviceViewModel.DeviceName : DeviceType.ToName();
            var notificationMessage = DisplayResources.DeviceDisconnectedFormat.FormatWith(deviceName, DeviceType.ToName());
            _notificationService.Error(notificationMessage, null);
            // For serial and USB HID devices the updater and the settings view model are torn
            // down; for TCP devices both are kept.
            if (TcpCommunicator == null)
            {
                DestroyUpdateUsbDevice();
                ConfigurableDeviceViewModel?.Dispose();
            }

            //Keep this for backwards compatability
            var eventArgs = SerialPortCommunicator != null ? 
                new DeviceConnectionLostEventArgs(DeviceType, SerialPortCommunicator.ComPort) : 
                TcpCommunicator != null ?
                new DeviceConnectionLostEventArgs(DeviceType, TcpCommunicator) : 
                new DeviceConnectionLostEventArgs(DeviceType, UsbHidCommunicator);
            
            EventHub.Publish(eventArgs);
        }

        private void InitializeUsbDeviceUpdate()
        {
            // The factory receives this view model as its IUpdateUsbDeviceFactoryContext and may
            // return null when it cannot build an updater.
            _updateUsbDevice = UpdateUsbDevice.Factory(this);
            if (_updateUsbDevice == null)
            {
                return;
            }

            _updateUsbDevice.UpdateComplete += OnUpdateComplete;
            _updateUsbDevice.UpdateProgressChanged += OnUpdateProgressChanged;
        }

        private void DestroyUpdateUsbDevice()
        {
            if (_updateUsbDevice == null)
            {
                return;
            }

            // Handlers are removed before Dispose so the disposed updater cannot call back into
            // this view model.
            _updateUsbDevice.UpdateComplete -= OnUpdateComplete;
            _updateUsbDevice.UpdateProgressChanged -= OnUpdateProgressChanged;
            _updateUsbDevice.Dispose();
        }

        private void SendClientInfoRequest()
        {
            //Configure the serial port communicator for single message response
            SerialPortCommunicator.ChangeMessageFactory(new HostDeviceSettingsMessageFactory(DeviceSoftwareInformation.ComPort, SerialPortCommunicator));

            // The reply is handled by OnClientInfoResponse; the wait below returns when that
            // handler sets the event or after 3 s.
            new ServerInfoCommand(SerialPortCommunicator).Send();

            _autoResetEventServerInfo.WaitOne(3000);
        }

        private void LoadConvertDeviceViewModel()
        {
            // update convert view model to pass changed information
            ConvertDeviceViewModel = new ConvertDeviceViewModel(DeviceType, DeviceSoftwareInformation, SerialPortCommunicator);
            ConvertDeviceViewModel.PropertyChanged += ConvertDeviceViewModelOnPropertyChanged;
        }

        private void ConvertDeviceViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Only a change of DeviceInformation matters; the new information replaces the shown
            // versions and type through UpdateDeviceInformation.
            if (args.PropertyName == GetPropertyName<ConvertDeviceViewModel>(x => x.DeviceInformation))
            {
                //update device software information
                UpdateDeviceInformation(ConvertDeviceViewModel.DeviceInformation);
            }
        }

        private void OnUpdateComplete(object sender, UpdateCompleteEventArgs e)
        {
            // An event with IsUpdating still true refreshes the shown versions but leaves the
            // updater running; the teardown below runs only for a finished update.
            IsUpdating = e.IsUpdating;
            UpdateDeviceInformation(e.DeviceInformation);
            if (IsUpdating || UpdateDeviceCommand == null)
            {
                return;
            }

            DestroyUpdateUsbDevice();
            // Progress is forced to 1 before the settings view model refreshes, so the bar is full
            // even if the last progress event reported less.
            UpdateProgressPercent = 1; //lets make sure this is done before initializing the device again.
            // Makes the relay commands query their can-execute checks again now that IsUpdating
            // may have changed.
            RelayCommand.FireCanExecuteChanged();
            // The device is read again after the update so the settings page shows its new state.
            ConfigurableDeviceViewModel?.Refresh(true, true);
            ConvertDeviceViewModel.Enable();
        }

        private void OnUpdateProgressChanged(object sender, UpdateProgressChangedEventArgs e)
        {
            // The count setters also raise notifications for UpdateCountDisplayString and
            // StatusMessage, so the counter text follows each event.
            CurrentUpdateCount = e.CurrentUpdateCount;
            TotalUpdateCount = e.TotalUpdateCount;
            UpdateProgressPercent = e.UpdateProgressPercent;
        }

        private void OnClientInfoResponse(ClientInfoResponse obj)
        {
            // Replies for another com port are ignored, so another device's reply neither changes
            // this converter nor releases this wait.
            if (obj.ComPort != DeviceSoftwareInformation.ComPort)
            {
                return;
            }

            ConvertDeviceViewModel.UpdateZigbeeAddress(obj.ZigbeeId);
            // Set after the Zigbee address is stored, so SendClientInfoRequest returns only once
            // the converter has it.
            _autoResetEventServerInfo.Set();
        }

        private void OnConfigurableDeviceViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Changes to Connected or SelectedZigbeeChannel on the command center view models are
            // passed on as a change of ConfigurableDeviceViewModel, so bindings that go through it
            // read again.
            if (e.PropertyName == GetPropertyName<ConfigurableEthernetCommandCenterModuleViewModel>(c => c.Connected) ||
                e.PropertyName == GetPropertyName<ConfigurableEthernetCommandCenterModuleViewModel>(c => c.SelectedZigbeeChannel) ||
                e.PropertyName == GetPropertyName<ConfigurableCommandCenterModuleViewModel>(c => c.SelectedZigbeeChannel))
            {
                OnPropertyChanged(x => x.ConfigurableDeviceViewModel);
            }

            // SerialNumber on this view model is read through the settings view model, so its
            // change is passed on as a change here.
            if (e.PropertyName == GetPropertyName<IConfigurableDeviceViewModel>(x => x.SerialNumber))
            {
                OnPropertyChanged(x => x.SerialNumber);
            }
        }

        private bool CanShowChangeLogs()
        {
            return !IsUpdating;
        }

        private void ShowChangeLogs(object obj)
        {
            // Each call flips the enabled state; a load starts only while the log has not yet been
            // shown.
            IsChangeLogEnabled = !IsChangeLogEnabled;

            if (!IsChangeLogVisible)
            {
                // Runs on a pool thread because the loader blocks for up to 5 s.
                ThreadPool.QueueUserWorkItem(BeginLoadChangeLogFromWebApi);
            }
        }

        private void BeginLoadChangeLogFromWebApi(object state)
        {
            ChangeLogStatus = DisplayResources.Loading;
            using (var autoResetEvent = new AutoResetEvent(false))
            {
                // The loader runs on another pool thread and signals this event once patch notes
                // arrive; the wait below gives it 5 s.
                ThreadPool.QueueUserWorkItem(LoadChangeLogFromWebApi, autoResetEvent);

                var loaded = autoResetEvent.WaitOne(5000);
                // Success makes the log visible, which stops ShowChangeLogs from loading again; on
                // timeout the status shows an error and the next call tries again.
                if (loaded)
                {
                    IsChangeLogVisible = true;
                }
                else
                {
                    ChangeLogStatus = DisplayResources.ErrorLoadingChangeLog;
                }
            }
        }

        private async void LoadChangeLogFromWebApi(object state)
        {
            AutoResetEvent autoResetEvent = state as AutoResetEvent;
            if (autoResetEvent == null)
            {
                throw new ArgumentException("state");
            }

            // A null result returns without setting the event, so the waiting thread reports
            // ErrorLoadingChangeLog after its 5 s.
            IEnumerable<PatchReleaseTransportModel> patchReleaseNoteTransportModels =
                await _webApiService.GetPatchNotes(DeviceType);

            if (patchReleaseNoteTransportModels == null)
            {
                return;
            }

            // Signalled before the results are built, so the log can become visible a moment
            // before ChangeLogVersions is filled.
            autoResetEvent.Set();

            // Each release becomes one ChangeLogVersion whose changes follow each note's Order;
            // for example notes with Order 2 and 1 appear as 1 then 2, and releases keep the order
            // the web API returned.
            var results = patchReleaseNoteTransportModels
                .Select(patchReleaseNoteTransportModel => new
                {
                    patchReleaseNoteTransportModel,
                    changeLogVersions = patchReleaseNoteTransportModel.PatchReleaseNotes
                                                .OrderBy(patchReleaseNote => patchReleaseNote.Order)
                                                .Select(patchReleaseNote => new Change {Description = patchReleaseNote.Note})
                }).Select(a => new ChangeLogVersion
                {
                    ReleaseDate = a.patchReleaseNoteTransportModel.ReleaseDate,
                    VersionString = a.patchReleaseNoteTransportModel.Version,
                    Changes = new System.Collections.ObjectModel.ObservableCollection<Change>(a.changeLogVersions.ToList())
                }).ToArray();

            // Replaces the collection's contents with the new versions through
            // ClearAndAddRangeOnUi.
            await ChangeLogVersions.ClearAndAddRangeOnUi(results);
        }
    }
}
