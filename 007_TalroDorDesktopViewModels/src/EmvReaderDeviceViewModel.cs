/*
 * Presents one EMV card reader, known by its MAC and IP address, as a configurable armory device
 * in the desktop UI. The public constructor gets its services from the container and subscribes to
 * armory synchronization events. The synchronization handler loads the reader's id, name and group
 * from the armory service. It connects automatically when the computer settings name this reader's
 * IP address. Changes to the name, group and connection state are published back as device-changed
 * events, except while a synchronization is being applied. Connect, disconnect and logo upload go
 * through EmvHelper, and Dispose removes the subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using TalroDor.Common.Services;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Data.SQL;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using Microsoft.Win32;
using POSLink;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public class EmvReaderDeviceViewModel : IceSubPageViewModel<EmvReaderDeviceViewModel>, IConfigurableDeviceViewModel
    {
        /// <summary>
        /// Raised at the end of a synchronization that matched this reader, after its id, group and
        /// name are loaded and any automatic connect has run.
        /// </summary>
        public event EventHandler InitComplete;

        private readonly IEventHub _eventHub;
        private readonly INotificationService _notificationService;
        private readonly IArmoryService _armoryService;
        private readonly ILicenseProvider _licenseProvider;
        private readonly string _macAddress;
        /// <summary>
        /// Cleared while a synchronization writes DeviceName and SelectedGroupName, so those
        /// setters don't send the received data back as change events. It is set again before the
        /// auto-connect, so a connect made there does publish.
        /// </summary>
        private bool _shouldPublish = true;

        #region IConfigurableDeviceViewModel Properties

        public bool CanUpdate => CanRefresh;
        public override string DisplayName => "EMV";
        public string IpAddress { get; private set; }

        #endregion

        /// <summary>
        /// Chains to the private constructor first, so the services exist before the fields below
        /// are assigned and the subscription is made.
        /// </summary>
        public EmvReaderDeviceViewModel(string macAddress, string ipAddress) : this(Container.GetObject<IEventHub>(),
            Container.GetObject<INotificationService>(), Container.GetObject<IArmoryService>())
        {
            _macAddress = macAddress;
            IpAddress = ipAddress;
            Connected = false;
            CanUploadLogo = true;

            // The handler stays registered until Dispose(true) unsubscribes it.
            _eventHub.Subscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);
        }

        private EmvReaderDeviceViewModel(IEventHub eventHub, INotificationService notificationService,
            IArmoryService armoryService)
        {
            _eventHub = eventHub;
            _notificationService = notificationService;
            _armoryService = armoryService;
            _licenseProvider = Container.GetObject<ILicenseProvider>();

            // Loading is not WarningLoading, so this initial status blocks neither CanRefresh nor
            // CanConnect.
            CurrentSettingStatus = SettingStatus.Loading;

            // Each command's can-execute delegate reads a calculated property, so the buttons
            // update when RelayCommand.FireCanExecuteChanged is raised.
            RefreshCommand = new RelayCommand(x => Refresh(true, false), x => CanRefresh);

            ConnectCommand = new RelayCommand(x => Connect(), x => CanConnect);
            UploadLogoCommand = new RelayCommand(x => UploadEmvLogo(), x => CanUploadLogo);
        }

        public SettingStatus CurrentSettingStatus
        {
            get => GetValue<SettingStatus>(c => CurrentSettingStatus);
            set
            {
                // Also notifies CanRefresh, which derives from this status, and requeries commands
                // because CanConnect depends on it too.
                SetValue(c => c.CurrentSettingStatus, value, x => x.CanRefresh);
                RelayCommand.FireCanExecuteChanged();
            }
        }

        public string DeviceName
        {
            get => GetValue<EmvReaderDeviceViewModel, string>(c => DeviceName);
            set
            {
                // Null, empty or whitespace-only names are ignored: the previous name stays and
                // nothing is published. A valid name is stored untrimmed.
                if (string.IsNullOrEmpty(value?.Trim())) return;

                SetValue(c => c.DeviceName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public KeyValuePair<Guid, string> SelectedGroupName
        {
            get => GetValue<KeyValuePair<Guid, string>>(c => c.SelectedGroupName);
            set
            {
                SetValue(c => c.SelectedGroupName, value);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public Dictionary<Guid, string> AvailableGroupNames
        {
            get => GetValue<Dictionary<Guid, string>>(c => c.AvailableGroupNames);
            set => SetValue(c => c.AvailableGroupNames, value);
        }

        public Guid Id
        {
            get => GetValue<Guid>(c => c.Id);
            // CanConnect needs a non-empty Id, so its notification is raised alongside.
            set => SetValue(c => c.Id, value, x => x.CanConnect);
        }

        public ICommand ConnectCommand
        {
            get => GetValue<ICommand>(c => c.ConnectCommand);
            set => SetValue(c => c.ConnectCommand, value);
        }

        public ICommand UploadLogoCommand
        {
            get => GetValue<ICommand>(c => c.UploadLogoCommand);
            set => SetValue(c => c.UploadLogoCommand, value);
        }


        #region IConfigurableDeviceViewModel

        public bool DisplayMileage => false;
        public long? Mileage => null;

        public RelayCommand RefreshCommand
        {
            get => GetValue<RelayCommand>(c => RefreshCommand);
            set => SetValue(c => c.RefreshCommand, value);
        }

        public string SerialNumber => "N/A";

        public bool Connected
        {
            get => GetValue<bool>(c => c.Connected);
            set
            {
                // Returning on an unchanged value means no duplicate device-changed event is
                // published.
                if (Connected == value)
                    return;
                
                SetValue(c => c.Connected, value, x => x.CanUnassign, x => x.CanConnect);
                PublishArmoryDeviceChangedEvent();
            }
        }

        public bool UploadingLogo
        {
            get => GetValue<bool>(c => c.UploadingLogo);
            set
            {
                if (UploadingLogo == value)
                    return;

                // Notifies CanUploadLogo and Connected alongside, then requeries every command so
                // the upload button shows the busy state.
                SetValue(c => c.UploadingLogo, value, x => x.CanUploadLogo, x => x.Connected);
                RelayCommand.FireCanExecuteChanged();
            }
        }
        #endregion

        #region Calculated Properties
        /// <summary>
        /// Only WarningLoading blocks refresh. CanConnect also needs the reader disconnected and an
        /// Id from synchronization; for example, Loading, disconnected and a non-empty Id gives
        /// true.
        /// </summary>
        public bool CanRefresh => CurrentSettingStatus != SettingStatus.WarningLoading;
        public bool CanConnect => CanRefresh && !Connected && Id != Guid.Empty;
        public bool CanUnassign => Connected;

        public bool CanUploadLogo
        {
            get => GetValue<bool>(c => c.CanUploadLogo);
            set
            {
                SetValue(c => c.CanUploadLogo, value);
                RelayCommand.FireCanExecuteChanged();
            }
        }
        #endregion

        public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
        {
        }

        private void PublishArmoryDeviceChangedEvent()
        {
            if (!_shouldPublish)
                return;

            // The event carries the Id, the current name, the selected group's key and Connected
            // as the enabled flag. An unset SelectedGroupName contributes the default Guid key.
            var args = new ArmoryDeviceChangedEventArgs.Builder(this)
                .SetId(Id)
                .SetName(DeviceName)
                .SetArmoryDeviceGroup(SelectedGroupName.Key)
                .SetIsEnabled(Connected)
                .Build();

            _eventHub.Publish(args);
        }

        private void Connect()
        {
            // This repeats the command's can-execute check because the synchronization handler
            // also calls Connect directly.
            if (!CanConnect) return;

            EmvHelper.ConnectEmvReader(IpAddress);
            
            // Reached only if ConnectEmvReader returns without throwing. Setting Connected
            // publishes the device-changed event before the success notification is shown.
            Connected = true;
            NotifyConnectionSuccess();
        }

        private void UploadEmvLogo()
        {
            if (!CanUploadLogo) return;

            ThreadPool.QueueUserWorkItem(async state =>
            {
                var openFileDialog = new OpenFileDialog
                {
                    Filter = @"Zip Files (*.zip)|*.zip"
                };

                try
                {
                    // Cleared before the dialog opens, so the upload command is disabled and no
                    // second upload can start until the finally block restores the flags.
                    CanUploadLogo = false;
                    UploadingLogo = true;

                    if (openFileDialog.ShowDialog() == true)
                    {
                        var uploadResponse = await EmvHelper.UploadLogo(openFileDialog.FileName);

                        // Any result code other than this one is shown as a warning with the
                        // result text. Cancelling the dialog uploads nothing and skips this check.
                        if (uploadResponse.ResultCode != "000000")
                            MessageBox.Show(
                                "Problem uploading file. Message: " + uploadResponse.ResultTxt,
                                "Problem uploading file", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Error uploading file", MessageBoxButton.OK, MessageBoxImage.Error);

                    // The exception is rethrown after the message, and the finally block still
                    // restores the flags as it propagates.
                    throw;
                }
                finally
                {
                    CanUploadLogo = true;
                    UploadingLogo = false;
                }
            });
        }

        /// <summary>
        /// Unlike Connect this has no guard. Called while disconnected, it still calls
        /// DisconnectEmvReader and shows the notification, but the Connected setter publishes
        /// nothing because the value is unchanged.
        /// </summary>
        public void Disconnect()
        {
            EmvHelper.DisconnectEmvReader(IpAddress);

            Connected = false;
            NotifyConnectionDisconnected();
        }

        #region Notify Methods
        private void NotifyConnectionSuccess()
        {
            // DeviceName is null here if no synchronization has set it yet.
            _notificationService.Success(
                DisplayResources.DeviceConnectedFormat.FormatWith(DeviceName, DeviceType.EmvReader.ToName()));
        }

        private void NotifyConnectionError()
        {
            _notificationService.Error(
                DisplayResources.DeviceConnectionFailedFormat.FormatWith(DeviceName, DeviceType.EmvReader.ToName()));
        }
        private void NotifyConnectionDisconnected()
        {
            _notificationService.Success(
                DisplayResources.DeviceDisconnectedFormat.FormatWith(
                    DeviceName, DeviceType.EmvReader.ToName()));
        }

        #endregion

        #region Event Handlers
        private void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs obj)
        {
            // Synchronizations that this instance sent itself are ignored.
            if (Equals(obj.Sender))
                return;
            
            // The identity is built only from this reader's Id and MAC address, with the other
            // fields null. Before the first match, Id is still Guid.Empty.
            var identity = new ArmoryDeviceIdentity(Id, null, null, _macAddress, null, null);

            // Only the first matching device is used. With no match, nothing changes and
            // InitComplete is not raised.
            var device = obj.DevicesToAddOrUpdate.FirstOrDefault(identity.IsMatch);
            if (device == null)
                return;

            _shouldPublish = false;

            // An Id that is already set is kept on later synchronizations. Filling it from Empty
            // is what makes CanConnect possible.
            if (Id.IsEmpty())
                Id = device.Id;
            
            AvailableGroupNames = _armoryService.GetArmoryDeviceGroups(GetFacilityId())
                .ToDictionary(x => x.Id, x => x.Name);

            // The stored armory record for this Id supplies the selected group's key and name. The
            // setter's event is suppressed because _shouldPublish is false.
            var armoryDevice = _armoryService.GetArmoryDevice(Id, GetFacilityId());
            SelectedGroupName = new KeyValuePair<Guid, string>(armoryDevice.ArmoryDeviceGroupId, armoryDevice.ArmoryDeviceGroup.Name);

            DeviceName = device.DeviceName;

            _shouldPublish = true;

            // Connects automatically only when this computer's settings name exactly this reader's
            // IP address and it is not connected yet.
            var connectedEmvAddress = _licenseProvider.GetComputerSettings().ConnectedEmvReaderAddress;
            if (!Connected && !string.IsNullOrEmpty(connectedEmvAddress) && connectedEmvAddress == IpAddress)
                Connect();

            InitComplete?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            lock (this)
            {
                // Repeated Dispose calls return here without unsubscribing again.
                if (Disposed)
                    return;

                if (disposing)
                {
                    // Unsubscribing stops the event hub from keeping this view model reachable and
                    // calling its handler after disposal.
                    _eventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);
                }

                base.Dispose(disposing);
            }
        }
    }
}
