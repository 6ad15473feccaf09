/*
 * Drives a device page that shows a connected device's firmware versions, decides whether an
 * update, a downgrade or a manual bootloader step applies, and runs the update through an
 * UpdateUsbDevice subclass on the serial communicator. The constructor first loads the device
 * information, then builds the conversion view model, picks the serial message factory, creates
 * the matching settings view model and loads the change log, so each later step can read
 * DeviceType and the communicators. Many computed properties read _deviceSoftwareInformation, and
 * the version setters name them so they refresh together. Update events, conversion changes and
 * lost connections all flow back through UpdateDeviceInformation or OnLostConnection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Helpers;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Services;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Commands;
using PelbeNo.IO.Ports.UsbDevice.Enums;
using PelbeNo.IO.Ports.UsbDevice.EventArguments;
using PelbeNo.IO.Ports.UsbDevice.Messages;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.IO.Ports.Zigbee.Hail;
using PelbeNo.Windows;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Windows.ViewModels.Helpers;
using TalroDor.Common.Helpers;
using TalroDor.Common.EventArguments;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// The generic argument is the class itself, which lets GetValue and SetValue take expressions
    /// over its own properties.
    /// </summary>
    public class UpdateDevicePageViewModel : CombatPageViewModel<UpdateDevicePageViewModel>
    {
        #region Fields

        /// <summary>
        /// Supplies the latest available versions shown in the status message and the change log
        /// path for the device type.
        /// </summary>
        protected readonly IRetrieveUpdateFileService RetrieveUpdateFileService;
        public readonly IUsbHidCommunicator UsbHidCommunicator;
        public readonly ITcpCommunicator TcpCommunicator;
        /// <summary>
        /// Parses the change log file whose path RetrieveUpdateFileService returns.
        /// </summary>
        private readonly IChangeLogService _changeLogService;
        private readonly ISerialPortCommunicator _serialPortCommunicator;
        /// <summary>
        /// Current device state, replaced by UpdateDeviceInformation on construction, after each
        /// update event and when a conversion changes the device.
        /// </summary>
        private IDeviceSoftwareInformation _deviceSoftwareInformation;
        /// <summary>
        /// Versions not yet shown, newest first; ShowMoreChangeLogs moves them into
        /// ChangeLogVersions, and the show-more command is enabled only while this list has
        /// entries.
        /// </summary>
        private List<ChangeLogVersion> _olderChangeLogVersions;
        /// <summary>
        /// Counts show-more clicks, which decides how many versions each click reveals.
        /// </summary>
        private int _showMoreChangeLogTimes;
        /// <summary>
        /// Updater created by InitalizeUsbDeviceUpdate when an update starts; null until the first
        /// one.
        /// </summary>
        private UpdateUsbDevice _updateUsbDevice;

        /// <summary>
        /// Shown as the software and bootloader version for device types that IsUpdatableDeviceType
        /// rejects.
        /// </summary>
        private const string DefaultVersion = "1.0";

        //Module Name
        private const string CommandCenterModule = "CCM";

        //Update Text Format
        private const string ManualBootloaderUpdateFormat = "Sync {0} Select";


        #endregion

        #region Constructor

        /// <summary>
        /// Each of the three short constructors passes one communicator and null for the other two,
        /// and resolves the file and change-log services from Container.
        /// </summary>
        public UpdateDevicePageViewModel(IDeviceSoftwareInformation deviceSoftwareInformation, ITcpCommunicator tcpCommunicator)
            : this(deviceSoftwareInformation, null, null, tcpCommunicator, Container.GetObject<IRetrieveUpdateFileService>(),
          Container.GetObject<IChangeLogService>())
        {

        }
        public UpdateDevicePageViewModel(IDeviceSoftwareInformation deviceSoftwareInformation, ISerialPortCommunicator serialPortCommunicator)
            : this(deviceSoftwareInformation, serialPortCommunicator, null, null, Container.GetObject<IRetrieveUpdateFileService>(),
                   Container.GetObject<IChangeLogService>())
        {

        }

        public UpdateDevicePageViewModel(IDeviceSoftwareInformation deviceSoftwareInformation, IUsbHidCommunicator usbHidCommunicator)
            : this(deviceSoftwareInformation, null, usbHidCommunicator, null, Container.GetObject<IRetrieveUpdateFileService>(),
                   Container.GetObject<IChangeLogService>())
        {
        }

        /// <summary>
        /// Signalled by OnClientInfoResponse to release SendClientInfoRequest, which waits on it
        /// for at most 3000 ms.
        /// </summary>
        private readonly AutoResetEvent _autoResetEventServerInfo = new AutoResetEvent(false);

        /// <summary>
        /// deviceSoftwareInformation must not be null: the base call tolerates null, but
        /// UpdateDeviceInformation reads its DeviceType straight away.
        /// </summary>
        public UpdateDevicePageViewModel(IDeviceSoftwareInformation deviceSoftwareInformation,
                                                 ISerialPortCommunicator serialPortCommunicator,
                                                 IUsbHidCommunicator usbHidCommunicator,
                                                 ITcpCommunicator tcpCommunicator,
                                                 IRetrieveUpdateFileService retrieveUpdateFileService,
                                                 IChangeLogService changeLogService)
            : base(deviceSoftwareInformation != null ? deviceSoftwareInformation.DeviceType.ToName() : DisplayResources.UnknownDevice, DisplayResources.Devices, "BasicFeature")
        {
            // Runs first because LoadUsbDeviceSettings, LoadChangeLogs and DetermineMessageFactory
            // all switch on DeviceType, which this call sets.
            UpdateDeviceInformation(deviceSoftwareInformation);

            RetrieveUpdateFileService = retrieveUpdateFileService;

            _changeLogService = changeLogService;

            // Only the communicators that were passed are stored and watched; each lost-connection
            // handler detaches itself before reporting.
            if (serialPortCommunicator != null)
            {
                _serialPortCommunicator = serialPortCommunicator;
                _serialPortCommunicator.LostPortConnection += OnLostSerialPortConnection;
            }
            if (usbHidCommunicator != null)
            {
                UsbHidCommunicator = usbHidCommunicator;
                UsbHidCommunicator.LostPortConnection += OnLostUsbHidConnection;
            }
            if (tcpCommunicator != null)
            {
                TcpCommunicator = tcpCommunicator;
                TcpCommunicator.LostPortConnection += OnLostTcpCommunicatorConnection;
            }

            // CanExecute reuses IsUpdateEnabled, so the command follows the same rules as the
            // bound property.
            UpdateDeviceSoftwareCommand = new RelayCommand(p => UpdateDevice(), p => IsUpdateEnabled);

            // Enabled only while older change log versions remain hidden.
            ShowMoreChangeLogsCommand = new RelayCommand(p => ShowMoreChangeLogs(), p => _olderChangeLogVersions != null && _olderChangeLogVersions.Any());

            // Must come after the communicators are stored, since the conversion view model
            // receives the serial communicator, and before the IsConvertable check below.
            LoadConvertDeviceViewModel();

            DetermineMessageFactory();

            LoadUsbDeviceSettings();

            LoadChangeLogs();

            // For convertible devices a client info request is sent off the UI thread; the
            // response supplies the Zigbee address to the conversion view model.
            if (ConvertDeviceViewModel.IsConvertable)
            {
                ThreadPool.QueueUserWorkItem(x =>
                    EventHubBinder<ClientInfoResponse>.Bind(SendClientInfoRequest,
                                                            OnClientInfoResponse));
            }



        }
        #endregion

        #region Properties
        public ICommand UpdateDeviceSoftwareCommand
        {
            get { return GetValue(c => c.UpdateDeviceSoftwareCommand); }
            set { SetValue(c => c.UpdateDeviceSoftwareCommand, value); }
        }
        /// <summary>
        /// Device-specific settings view model chosen by LoadUsbDeviceSettings; null for device
        /// types it does not list.
        /// </summary>
        public ConfigurableDeviceViewModel ConfigurableDeviceViewModel
        {
            get { return GetValue(c => c.ConfigurableDeviceViewModel); }
            set
            {
                SetValue(c => c.ConfigurableDeviceViewModel, value);
            }
        }
        public string DeviceSoftwareVersion
        {
            get { return GetValue(c => c.DeviceSoftwareVersion); }
            // The extra property selectors name the computed properties that depend on this
            // version, so bindings to them refresh as well.
            set { SetValue(c => c.DeviceSoftwareVersion, value, c => c.IsUpdateEnabled, c => c.RequiresUpdate, c => c.UpdateButtonText, c => c.DisplayUpToDate, c => c.DisplayStatusMessage); }
        }
        public string DeviceBootloaderVersion
        {
            get { return GetValue(c => c.DeviceBootloaderVersion); }
            set { SetValue(c => c.DeviceBootloaderVersion, value, c => c.IsUpdateEnabled, c => c.RequiresUpdate, c => c.UpdateButtonText, c => c.DisplayStatusMessage); }
        }

        public string DeviceGraphicsVersion
        {
            get { return GetValue(c => c.DeviceGraphicsVersion); }
            set { SetValue(c => c.DeviceGraphicsVersion, value, c => c.IsUpdateEnabled, c => c.RequiresUpdate, c => c.UpdateButtonText, c => c.DisplayUpToDate, c => c.DisplayStatusMessage); }
        }

        public string DeviceAudioVersion
        {

            get { return GetValue(c => c.DeviceAudioVersion); }
            set { SetValue(c => c.DeviceAudioVersion, value, c => c.IsUpdateEnabled, c => c.RequiresUpdate, c => c.UpdateButtonText, c => c.DisplayUpToDate, c => c.DisplayStatusMessage); }
        }

        public string DeviceComProcessorVersion
        {

            get { return GetValue(c => c.DeviceComProcessorVersion); }
            set { SetValue(c => c.DeviceComProcessorVersion, value, c => c.IsUpdateEnabled, c => c.RequiresUpdate, c => c.UpdateButtonText, c => c.DisplayUpToDate, c => c.DisplayStatusMessage); }
        }

        /// <summary>
        /// The graphics, audio and communication processor versions are shown only for
        /// ZigbeeDongle, the type that InitalizeUsbDeviceUpdate updates through
        /// UpdateHeroBlastDevice.
        /// </summary>
        public bool DisplayGraphicsVerison
        {
            get
            {
                return DeviceType == DeviceType.ZigbeeDongle;
            }
        }

        public bool DisplayAudioVerison
        {
            get
            {
                return DeviceType == DeviceType.ZigbeeDongle;
            }
        }

        public bool DisplayComProcessorVerison
        {
            get
            {
                return DeviceType == DeviceType.ZigbeeDongle;
            }
        }

        public DeviceType DeviceType
        {
            get { return GetValue(c => c.DeviceType); }
            set
            {
                SetValue(c => c.DeviceType, value, c => c.DeviceDisplayString,
                  c => c.IsUpdateEnabled,
                  c => c.UpdatableDeviceType,
                c => c.DisplayGraphicsVerison,
                c => c.DisplayAudioVerison,
                c => c.DisplayComProcessorVerison);
                // Keeps the page title in step with the device type, for example after a
                // conversion changes it.
                PageName = DeviceDisplayString;
            }
        }

        public bool UpdatableDeviceType
        {
            get { return IsUpdatableDeviceType(DeviceType); }
        }

        public string DeviceDisplayString
        {
            get { return DeviceType.ToName(); }
        }
        public double UpdateProgressPercent
        {
            get { return GetValue(c => c.UpdateProgressPercent); }
            set
            {
                SetValue(c => c.UpdateProgressPercent, value);
            }
        }

        /// <summary>
        /// CurrentUpdateCount and TotalUpdateCount come from OnUpdateProgressChanged and fill
        /// UpdateCountDisplayString while an update runs.
        /// </summary>
        public int CurrentUpdateCount
        {
            get { return GetValue(c => c.CurrentUpdateCount); }
            set { SetValue(c => c.CurrentUpdateCount, value, c => c.UpdateCountDisplayString, c => c.DisplayStatusMessage); }
        }

        public int TotalUpdateCount
        {
            get { return GetValue(c => c.TotalUpdateCount); }
            set { SetValue(c => c.TotalUpdateCount, value, c => c.UpdateCountDisplayString, c => c.DisplayStatusMessage); }
        }

        /// <summary>
        /// Null when the page was built for a USB HID or TCP device.
        /// </summary>
        public string ComPort
        {
            get { return _serialPortCommunicator != null ? _serialPortCommunicator.ComPort : null; }
        }

        public bool IsUpdating
        {
            get { return GetValue(c => c.IsUpdating); }
            set { SetValue(c => c.IsUpdating, value, c => c.RequiresUpdate, c => c.UpdateButtonText, c => c.UpdateButtonText, c => c.DisplayUpToDate, c => c.DisplayStatusMessage); }
        }

        /// <summary>
        /// When true, IsUpdateEnabled is false whatever else holds; RequiresManualBootloaderDisplay
        /// gives the matching instruction text.
        /// </summary>
        public bool RequiresManualBootloaderUpdate
        {
            get { return VersionValidationUtility.RequiresManualBootloaderUpdate(_deviceSoftwareInformation); }
        }

        public bool RequiresBootloaderUpdate { get { return VersionValidationUtility.RequiresBootloaderUpdate(_deviceSoftwareInformation); } }

        /// <summary>
        /// Same condition that makes InitalizeUsbDeviceUpdate pick UpdateLegacyPgDevice: a HeroZero
        /// whose bootloader needs updating.
        /// </summary>
        public bool RequiresSpecialInstructions
        {
            get
            {
                bool required = _deviceSoftwareInformation != null &&
                                _deviceSoftwareInformation.DeviceType == DeviceType.HeroZero &&
                                VersionValidationUtility.RequiresBootloaderUpdate(_deviceSoftwareInformation);

                return required;
            }
        }

        /// <summary>
        /// True when the utility reports any required component flag, but forced false while an
        /// update runs.
        /// </summary>
        public virtual bool RequiresUpdate
        {
            get { return VersionValidationUtility.RequiresUpdate(_deviceSoftwareInformation) != UpdatesRequiredFlags.None && !IsUpdating; }
        }

        /// <summary>
        /// Because RequiresUpdate already includes !IsUpdating, this is true exactly when no update
        /// flag is set and nothing is updating.
        /// </summary>
        public bool DisplayUpToDate
        {
            get { return !RequiresUpdate && !IsUpdating; }
        }

        public string UpdateCountDisplayString
        {
            get { return DisplayResources.UpdateDeviceCounterDisplayString.FormatWith(CurrentUpdateCount, TotalUpdateCount); }
        }

        /// <summary>
        /// Picks one message in priority order: the progress counter while updating, then the
        /// downgrade notice, then the first required component in the order bootloader,
        /// application, graphics, audio, communication processor, then up to date.
        /// </summary>
        public string DisplayStatusMessage
        {
            get
            {
                if (IsUpdating)
                    return UpdateCountDisplayString;
                if (CanDowngrade)
                    return DisplayResources.DowngradeDisplayString.FormatWith(RetrieveUpdateFileService.GetLatestAvailableApplicationVersion(new VersionRequest(_deviceSoftwareInformation)).ToStringWithModifier());
                // Only one flag is reported even if several are set; for example, Bootloader plus
                // Application shows only the bootloader message with the latest bootloader
                // version.
                if (RequiresUpdate)
                {
                    var updatesRequired = VersionValidationUtility.RequiresUpdate(_deviceSoftwareInformation);
                    if (updatesRequired.HasFlag(UpdatesRequiredFlags.Bootloader))
                        return
                            DisplayResources.RequiresUpdateBootloaderDisplayString.FormatWith(
                                RetrieveUpdateFileService.GetLatestAvailableApplicationBootloaderVersion(DeviceType).ToStringWithModifier());
                    if (updatesRequired.HasFlag(UpdatesRequiredFlags.Application))
                        return
                            DisplayResources.RequiresUpdateSoftwareDisplayString.FormatWith(
                                RetrieveUpdateFileService.GetLatestAvailableApplicationVersion(new VersionRequest(_deviceSoftwareInformation)).
                                    ToStringWithModifier());

                    if (updatesRequired.HasFlag(UpdatesRequiredFlags.Graphics))
                        return
                            DisplayResources.RequiresUpdateGraphicsDisplayString.FormatWith(
                                RetrieveUpdateFileService.GetLatestAvailableGraphicsImageVersion(DeviceType).ToStringWithModifier());
                    if (updatesRequired.HasFlag(UpdatesRequiredFlags.Audio))
                        return
                            DisplayResources.RequiresUpdateAudioDisplayString.FormatWith(
                                RetrieveUpdateFileService.GetLatestAvailableAudioVersion(DeviceType).ToStringWithModifier());
                    if (updatesRequired.HasFlag(UpdatesRequiredFlags.ComProcessor))
                        return
                            DisplayResources.RequiresUpdateComProcessorDisplayString.FormatWith(
                                RetrieveUpdateFileService.GetLatestAvailableComProcessorVersion(DeviceType).ToStringWithModifier());
                }
                if (DisplayUpToDate)
                    return DisplayResources.UpToDate;
                // Reached only when RequiresUpdate is true but none of the five checked flags is
                // set, because otherwise DisplayUpToDate holds at this point.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gives the manual bootloader instruction for each device type; other types get an empty
        /// string.
        /// </summary>
        public string RequiresManualBootloaderDisplay
        {
            get
            {
                switch (DeviceType)
                {
                    case DeviceType.HeroDongle:
                        return DisplayResources.ManualBootloaderUpdate.FormatWith(CommandCenterModule);
                    case DeviceType.RifleTrigger:
                    case DeviceType.VehicleTrigger:
                        return DisplayResources.ManualBootloaderUpdate.FormatWith(DisplayResources.RifleTrigger);
                    case DeviceType.Pistol:
                        // The pistol text nests ManualBootloaderUpdateFormat, filled with
                        // DisplayResources.And, inside ManualBootloaderUpdate.
                        return DisplayResources.ManualBootloaderUpdate.FormatWith(ManualBootloaderUpdateFormat.FormatWith(DisplayResources.And));

                    default:
                        return string.Empty;
                }
            }
        }

        public string RequiresSpecialInstructionsDisplay
        {
            get
            {
                switch (DeviceType)
                {
                    case DeviceType.HeroZero:
                        return DisplayResources.LegacyPgUpgradeInstructionsDisplay;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// All four conditions must hold; for example, an idle, updatable type with no manual
        /// bootloader step is still disabled while ConfigurableDeviceViewModel reports CanRefresh
        /// as false. A null settings view model imposes no restriction.
        /// </summary>
        public virtual bool IsUpdateEnabled
        {
            get
            {
                return !RequiresManualBootloaderUpdate && !IsUpdating && IsUpdatableDeviceType(DeviceType) &&
                       (ConfigurableDeviceViewModel == null || ConfigurableDeviceViewModel.CanRefresh);
            }
        }

        /// <summary>
        /// Uses the same precedence as DisplayStatusMessage: updating, then downgrade, then update,
        /// else ReapplyUpdate.
        /// </summary>
        public virtual string UpdateButtonText
        {
            get
            {
                if (IsUpdating)
                    return DisplayResources.Updating;
                if (CanDowngrade)
                    return DisplayResources.Downgrade;
                if (RequiresUpdate)
                {
                    return DisplayResources.Update;
                }
                return DisplayResources.ReapplyUpdate;
            }
        }

        /// <summary>
        /// Starts with only the newest version; ShowMoreChangeLogs appends older ones.
        /// </summary>
        public ObservableCollection<ChangeLogVersion> ChangeLogVersions
        {
            get { return GetValue(c => c.ChangeLogVersions); }
            set { SetValue(c => c.ChangeLogVersions, value); }
        }

        public ICommand ShowMoreChangeLogsCommand
        {
            get { return GetValue(c => c.ShowMoreChangeLogsCommand); }
            set { SetValue(c => c.ShowMoreChangeLogsCommand, value); }
        }

        /// <summary>
        /// Never true during an update; when true it outranks RequiresUpdate in both the button
        /// text and the status message.
        /// </summary>
        public bool CanDowngrade
        {
            get { return !IsUpdating && VersionValidationUtility.HasSoftwareDowngrade(_deviceSoftwareInformation); }
        }

        public ConvertDeviceViewModel ConvertDeviceViewModel
        {
            get { return GetValue(c => ConvertDeviceViewModel); }
            set { SetValue(c => c.ConvertDeviceViewModel, value); }
        }

        /// <summary>
        /// On each read, looks up which DeviceType values carry ConsoleSupportAttribute and checks
        /// the current type against them.
        /// </summary>
        public bool IsConsoleDevice
        {
            get { return EnumHelper.GetEnumsWithAttribute<DeviceType>(typeof(ConsoleSupportAttribute)).Contains(DeviceType); }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Asks the settings view model to refresh with false each time the page is shown;
        /// OnUpdateComplete passes true instead.
        /// </summary>
        public override void PageLoaded()
        {
            base.PageLoaded();
            if (ConfigurableDeviceViewModel != null)
                ConfigurableDeviceViewModel.Refresh(false);
        }
        public override void PageUnloaded()
        {
            base.PageUnloaded();
            // Command center types switch the serial communicator to ZigbeeHailMessageFactory on
            // leaving the page, replacing the CcmMessageFactory chosen by DetermineMessageFactory.
            if (_serialPortCommunicator != null && (DeviceType == DeviceType.CommandCenter || DeviceType == DeviceType.CommandCenterHail))
                _serialPortCommunicator.ChangeMessageFactory(new ZigbeeHailMessageFactory());
        }
        #endregion

        #region Methods

        /// <summary>
        /// Types that IsUpdatableDeviceType rejects show DefaultVersion for software and
        /// bootloader, while the other three versions are copied as given. DeviceType is assigned
        /// last, after the version setters.
        /// </summary>
        private void UpdateDeviceInformation(IDeviceSoftwareInformation deviceInformation)
        {
            _deviceSoftwareInformation = deviceInformation;
            DeviceSoftwareVersion = IsUpdatableDeviceType(deviceInformation.DeviceType) ? _deviceSoftwareInformation.SoftwareVersion : DefaultVersion;
            DeviceBootloaderVersion = IsUpdatableDeviceType(deviceInformation.DeviceType) ? _deviceSoftwareInformation.BootloaderVersion : DefaultVersion;
            DeviceGraphicsVersion = deviceInformation.GraphicsImageVersion;
            DeviceAudioVersion = deviceInformation.AudioVersion;
            DeviceComProcessorVersion = deviceInformation.ComProcessorVersion;
            DeviceType = _deviceSoftwareInformation.DeviceType;
        }

        /// <summary>
        /// If _updateUsbDevice is still null after InitalizeUsbDeviceUpdate, the call does nothing
        /// and IsUpdating stays false. Otherwise IsUpdating is set and conversion is disabled
        /// before Update starts, so IsUpdateEnabled is already false while the update runs.
        /// </summary>
        protected virtual void UpdateDevice()
        {
            InitalizeUsbDeviceUpdate();
            if (_updateUsbDevice == null)
                return;
            IsUpdating = true;

            ConvertDeviceViewModel.Disable();
            _updateUsbDevice.Update();
        }



        /// <summary>
        /// Rejects PadZero, Unknown and the two swiper types; every other value counts as
        /// updatable.
        /// </summary>
        private bool IsUpdatableDeviceType(DeviceType deviceType)
        {
            return deviceType != DeviceType.PadZero && deviceType != DeviceType.Unknown &&
                   deviceType != DeviceType.SportSwiper && deviceType != DeviceType.MagTekSwiper;
        }

        /// <summary>
        /// Versions are sorted by release date, newest first, with ties broken by VersionString in
        /// descending string order. Only the first goes into ChangeLogVersions, and the rest wait
        /// in _olderChangeLogVersions. A blank path or a null parse result leaves both lists empty.
        /// </summary>
        private void LoadChangeLogs()
        {
            ChangeLogVersions = new ObservableCollection<ChangeLogVersion>();

            var changeLogPath = RetrieveUpdateFileService.GetChangeLogPath(DeviceType);

            _olderChangeLogVersions = new List<ChangeLogVersion>();

            if (!string.IsNullOrWhiteSpace(changeLogPath))
            {
                var changeLog = _changeLogService.ParseChangeLog(changeLogPath);

                if (changeLog != null)
                {
                    _olderChangeLogVersions.AddRange(changeLog.Versions.OrderByDescending(v => v.ReleaseDate).ThenByDescending(v => v.VersionString));

                    if (_olderChangeLogVersions.Any())
                    {
                        ChangeLogVersions.Add(_olderChangeLogVersions.First());
                        _olderChangeLogVersions.RemoveAt(0);
                    }
                }
            }
        }

        /// <summary>
        /// Each click reveals more than the last: first one version, then two, then all that
        /// remain. For example, with six versions, one is shown after loading, then 2, 4 and
        /// finally 6, after which the command's CanExecute turns false.
        /// </summary>
        private void ShowMoreChangeLogs()
        {
            if (_olderChangeLogVersions == null)
                return;

            _showMoreChangeLogTimes++;

            switch (_showMoreChangeLogTimes)
            {
                case 1:
                    ChangeLogVersions.AddRangeOnUi(_olderChangeLogVersions.Take(1));
                    // The command is enabled only while the list has items, so this first click
                    // always has one to remove.
                    _olderChangeLogVersions.RemoveAt(0);
                    break;
                case 2:
                    ChangeLogVersions.AddRangeOnUi(_olderChangeLogVersions.Take(2));

                    // Take(2) may return a single item, so each removal is guarded.
                    if (_olderChangeLogVersions.Any())
                        _olderChangeLogVersions.RemoveAt(0);

                    if (_olderChangeLogVersions.Any())
                        _olderChangeLogVersions.RemoveAt(0);
                    break;
                default:
                    ChangeLogVersions.AddRangeOnUi(_olderChangeLogVersions);
                    _olderChangeLogVersions.Clear();
                    break;
            }
        }

        #region EventHandler Methods
        /// <summary>
        /// Unsubscribing first means a lost connection is reported only once per communicator.
        /// </summary>
        private void OnLostSerialPortConnection(object sender, PortConnectionEventArgs args)
        {
            _serialPortCommunicator.LostPortConnection -= OnLostSerialPortConnection;
            OnLostConnection();
        }

        private void OnLostUsbHidConnection(object sender, HidDeviceConnectionEventArgs args)
        {
            UsbHidCommunicator.LostPortConnection -= OnLostUsbHidConnection;
            OnLostConnection();
        }
        private void OnLostTcpCommunicatorConnection(object sender, TcpCcm tcpCcm)
        {
            TcpCommunicator.LostPortConnection -= OnLostTcpCommunicatorConnection;
            OnLostConnection();
        }

        /// <summary>
        /// Tears down the running updater and the settings view model, then publishes
        /// DeviceConnectionLostEventArgs. The event carries the COM port for serial pages and the
        /// USB HID communicator otherwise, which is null on a TCP page.
        /// </summary>
        private void OnLostConnection()
        {
            DestoryUpdateUsbDevice();

            if (ConfigurableDeviceViewModel != null)
                ConfigurableDeviceViewModel.Dispose();

            DeviceConnectionLostEventArgs args = _serialPortCommunicator == null ? new DeviceConnectionLostEventArgs(DeviceType, UsbHidCommunicator) : new DeviceConnectionLostEventArgs(DeviceType, _serialPortCommunicator.ComPort);
            EventHub.Publish(args);
        }
        #endregion

        /// <summary>
        /// Returns without an updater when there is no device information, the type is not
        /// updatable, or there is no serial communicator. The checks run in order: a HeroZero with
        /// a pending bootloader update gets UpdateLegacyPgDevice, CommandCenter gets
        /// UpdateCcmDevice, ZigbeeDongle gets UpdateHeroBlastDevice, and every other case gets
        /// UpdateStandardUsbDevice, including a HeroZero without a pending bootloader update.
        /// </summary>
        private void InitalizeUsbDeviceUpdate()
        {
            if (_deviceSoftwareInformation == null || !IsUpdatableDeviceType(_deviceSoftwareInformation.DeviceType) || _serialPortCommunicator == null)
                return;

            if (_deviceSoftwareInformation != null && _deviceSoftwareInformation.DeviceType == DeviceType.HeroZero && VersionValidationUtility.RequiresBootloaderUpdate(_deviceSoftwareInformation))
            {
                _updateUsbDevice = new UpdateLegacyPgDevice(_deviceSoftwareInformation, _serialPortCommunicator);
            }
            else if (_deviceSoftwareInformation != null && _deviceSoftwareInformation.DeviceType == DeviceType.CommandCenter)
            {
                _updateUsbDevice = new UpdateCcmDevice(_deviceSoftwareInformation, _serialPortCommunicator);
            }
            else if (_deviceSoftwareInformation != null && _deviceSoftwareInformation.DeviceType == DeviceType.ZigbeeDongle)
            {
                _updateUsbDevice = new UpdateHeroBlastDevice(_deviceSoftwareInformation, _serialPortCommunicator, "ICE-UPDATE");
            }
            else
            {
                _updateUsbDevice = new UpdateStandardUsbDevice(_deviceSoftwareInformation, _serialPortCommunicator);
            }
            // These subscriptions feed IsUpdating, the device versions and the progress properties
            // during an update; DestoryUpdateUsbDevice removes them.
            _updateUsbDevice.UpdateComplete += OnUpdateComplete;
            _updateUsbDevice.UpdateProgressChanged += OnUpdateProgressChanged;
        }



        //Create and determine which usb device functionality we need
        private void LoadUsbDeviceSettings()
        {
            // CommandCenterHail is the only type built on TcpCommunicator and the two swipers the
            // only ones built on UsbHidCommunicator; the rest use the serial communicator.
            switch (DeviceType)
            {
                case DeviceType.CommandCenter:
                    ConfigurableDeviceViewModel = new ConfigurableCommandCenterModuleViewModel(_deviceSoftwareInformation,
                                                                                               _serialPortCommunicator);
                    break;

                case DeviceType.CommandCenterHail:
                    ConfigurableDeviceViewModel = new ConfigurableCommandCenterModuleViewModel(_deviceSoftwareInformation,
                                                                                               TcpCommunicator);
                    break;


                case DeviceType.HeroZero:
                case DeviceType.HeroDongle:
                case DeviceType.Helmet:
                case DeviceType.FullBody:
                case DeviceType.XVest:
                case DeviceType.XModHelmet:
                case DeviceType.LowerBody:
                case DeviceType.XVestV2:
                case DeviceType.ZombieXVest:
                    ConfigurableDeviceViewModel = new ConfigurableVestViewModel(_deviceSoftwareInformation, _serialPortCommunicator, AllowUsbOperation(DeviceType));
                    break;

                case DeviceType.RifleTrigger:
                    ConfigurableDeviceViewModel = new ConfigurableM4R2ViewModel(_deviceSoftwareInformation, _serialPortCommunicator);
                    break;
                case DeviceType.VehicleTrigger:
                    ConfigurableDeviceViewModel = new ConfigurableM4R1ViewModel(_deviceSoftwareInformation, _serialPortCommunicator);
                    break;
                case DeviceType.LaserTag:
                case DeviceType.LaserTagHail:
                    ConfigurableDeviceViewModel = new ConfigurablePistolViewModel(_deviceSoftwareInformation, _serialPortCommunicator);
                    break;

                case DeviceType.MagTekSwiper:
                case DeviceType.SportSwiper:
                    ConfigurableDeviceViewModel = new ConfigurableMagTekSwiperDeviceViewModel(_deviceSoftwareInformation,
                        UsbHidCommunicator);
                    break;

                case DeviceType.ZigbeeDongle:
                    ConfigurableDeviceViewModel = new ConfigurableHeroBlastDeviceViewModel(_deviceSoftwareInformation, _serialPortCommunicator);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only XModHelmet and XVest pass true to ConfigurableVestViewModel.
        /// </summary>
        private bool AllowUsbOperation(DeviceType deviceType)
        {
            //Function to allow some vest system changes over USB
            return deviceType == DeviceType.XModHelmet || deviceType == DeviceType.XVest;
        }

        /// <summary>
        /// Detaches this page's handlers before disposing the updater; the field keeps the disposed
        /// instance until InitalizeUsbDeviceUpdate assigns a new one.
        /// </summary>
        private void DestoryUpdateUsbDevice()
        {
            if (_updateUsbDevice == null)
                return;
            _updateUsbDevice.UpdateComplete -= OnUpdateComplete;
            _updateUsbDevice.UpdateProgressChanged -= OnUpdateProgressChanged;
            _updateUsbDevice.Dispose();
        }

        /// <summary>
        /// Leaves the factory unchanged during an update or without a serial communicator.
        /// Otherwise command center types get CcmMessageFactory, and all others get
        /// UpdateDeviceMessageFactory for the current COM port.
        /// </summary>
        private void DetermineMessageFactory()
        {
            if (IsUpdating || _serialPortCommunicator == null)
                return;

            if (DeviceType == DeviceType.CommandCenter || DeviceType == DeviceType.CommandCenterHail)
                _serialPortCommunicator.ChangeMessageFactory(new CcmMessageFactory(_serialPortCommunicator));
            else
                _serialPortCommunicator.ChangeMessageFactory(new UpdateDeviceMessageFactory(ComPort));
        }

        /// <summary>
        /// Runs on a thread pool thread. It switches the serial communicator to
        /// HostDeviceSettingsMessageFactory, replacing the factory set by DetermineMessageFactory,
        /// sends ServerInfoCommand, then blocks until OnClientInfoResponse signals or 3000 ms pass.
        /// </summary>
        private void SendClientInfoRequest()
        {
            _serialPortCommunicator.ChangeMessageFactory(new HostDeviceSettingsMessageFactory(_deviceSoftwareInformation.ComPort, _serialPortCommunicator));
            new ServerInfoCommand(_serialPortCommunicator).Send();
            _autoResetEventServerInfo.WaitOne(3000);
        }

        /// <summary>
        /// The login command publishes ShowLoginEventArgs for this page; the property-changed
        /// subscription lets a conversion push new device information back here.
        /// </summary>
        private void LoadConvertDeviceViewModel()
        {
            ICommand loginCommand = new RelayCommand(ShowLogin);
            ConvertDeviceViewModel = new ConvertDeviceViewModel(DeviceType, _deviceSoftwareInformation, _serialPortCommunicator, loginCommand);
            ConvertDeviceViewModel.PropertyChanged += ConvertDeviceViewModelOnPropertyChanged;
        }

        private void ShowLogin(object obj)
        {
            EventHub.Publish(new ShowLoginEventArgs(this, true));
        }

        #endregion

        #region Event Callback Methods

        private void ConvertDeviceViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only a change of DeviceInformation is acted on; other property changes of the
            // conversion view model are ignored.
            if (args.PropertyName == GetPropertyName<ConvertDeviceViewModel>(x => x.DeviceInformation))
            {
                UpdateDeviceInformation(ConvertDeviceViewModel.DeviceInformation);
            }
        }

        /// <summary>
        /// e.IsUpdating may still be true for an intermediate report, in which case only the state
        /// and versions change. Once it is false, the updater is torn down and progress is set to
        /// 1. The message factory is then chosen again, command availability is re-queried, the
        /// settings view model refreshes with true, and conversion is enabled again.
        /// </summary>
        private void OnUpdateComplete(object sender, UpdateCompleteEventArgs e)
        {
            IsUpdating = e.IsUpdating;
            UpdateDeviceInformation(e.DeviceInformation);
            if (!IsUpdating && UpdateDeviceSoftwareCommand != null)
            {
                DestoryUpdateUsbDevice();
                UpdateProgressPercent = 1;
                DetermineMessageFactory();
                RelayCommand.FireCanExecuteChanged();
                if (ConfigurableDeviceViewModel != null)
                    ConfigurableDeviceViewModel.Refresh(true);
                ConvertDeviceViewModel.Enable();
            }
        }

        /// <summary>
        /// The two count setters also refresh UpdateCountDisplayString and DisplayStatusMessage.
        /// </summary>
        private void OnUpdateProgressChanged(object sender, UpdateProgressChangedEventArgs e)
        {
            CurrentUpdateCount = e.CurrentUpdateCount;
            TotalUpdateCount = e.TotalUpdateCount;
            UpdateProgressPercent = e.UpdateProgressPercent;
        }

        /// <summary>
        /// A response for another COM port is ignored and does not release the waiting request.
        /// </summary>
        private void OnClientInfoResponse(ClientInfoResponse obj)
        {
            if (obj.ComPort != _deviceSoftwareInformation.ComPort)
                return;
            ConvertDeviceViewModel.UpdateZigbeeAddress(obj.ZigbeeId);
            _autoResetEventServerInfo.Set();
        }

        #endregion


    }
}
