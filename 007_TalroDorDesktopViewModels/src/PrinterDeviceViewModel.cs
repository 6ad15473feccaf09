/*
 * Wraps one named printer for a device settings page: it exposes whether that printer is the
 * connected one, commands to connect, refresh and print a test page, and the printer's queue
 * errors. Connection state is not stored here. Connected compares DeviceName with
 * ReceiptPrinterHelper's single ConnectedPrinterName, so connecting one printer changes what every
 * instance reports. Changes to DeviceName or SelectedGroupName publish an
 * ArmoryDeviceChangedEventArgs through the event hub. Connect and Disconnect each raise a
 * Connected notification, reload the errors and show a user notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PrinterUtility = TalroDor.Desktop.ViewModels.Printers.ReceiptPrinterHelper;

namespace TalroDor.Desktop.ViewModels
{
    public class PrinterDeviceViewModel : IceSubPageViewModel<PrinterDeviceViewModel>, IConfigurableDeviceViewModel
    {
        private readonly IEventHub _eventHub;
        private readonly INotificationService _notificationService;
        private bool _shouldPublish = true;
        /// <summary>
        /// Creates the commands and the empty error collection before any property logic runs, so
        /// the public constructor's Refresh call has a QueueErrors collection to clear.
        /// </summary>
        private PrinterDeviceViewModel(IEventHub eventHub, INotificationService notificationService)
        {
            _eventHub = eventHub;
            _notificationService = notificationService;
            QueueErrors = new ObservableCollection<string>();
            CurrentSettingStatus = SettingStatus.Ready;
            RefreshCommand = new RelayCommand(x => Refresh(true), x => CanRefresh);
            ConnectCommand = new RelayCommand(x => Connect(), x => CanConnect);
            TestPrinterCommand = new RelayCommand(x => TestPrinter(), x => Connected);
        }

        /// <summary>
        /// Services come from the static Container. Setting DeviceName here already publishes a
        /// device-changed event before Id or SelectedGroupName are assigned. Refresh then loads
        /// errors only if this name is the connected printer.
        /// </summary>
        public PrinterDeviceViewModel(string deviceName) : this(Container.GetObject<IEventHub>(), Container.GetObject<INotificationService>())
        {
            DeviceName = deviceName;
            Refresh(false);
        }

        public event EventHandler InitComplete;

        public bool CanUpdate => CanRefresh;

        public override string DisplayName => DisplayResources.Printer;
        public SettingStatus CurrentSettingStatus
        {
            get => GetValue<SettingStatus>(c => CurrentSettingStatus);
            set
            {
                // CanRefresh depends on this status, so it gets a change notification too.
                // FireCanExecuteChanged makes bound commands re-evaluate, so Refresh and Connect
                // disable while the status is TransferInProcess.
                SetValue(c => c.CurrentSettingStatus, value, x => x.CanRefresh);
                RelayCommand.FireCanExecuteChanged();
            }
        }

        public string DeviceName
        {
            get => GetValue<PrinterDeviceViewModel, string>(c => DeviceName);
            set
            {
                // Null, empty or whitespace-only names are ignored, so the previous name stays and
                // nothing is published. A name with surrounding spaces is stored untrimmed.
                if (string.IsNullOrEmpty(value?.Trim())) return;
                SetValue<PrinterDeviceViewModel, string>(c => c.DeviceName, value);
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
            set => SetValue(c => c.Id, value, x => x.CanConnect);
        }

        public ICommand ConnectCommand
        {
            get => GetValue<ICommand>(c => c.ConnectCommand);
            set => SetValue(c => c.ConnectCommand, value);
        }

        // Test Printer Implementation
        public ICommand TestPrinterCommand 
        {
            get => GetValue<ICommand>(c => c.TestPrinterCommand);
            set => SetValue(c => c.TestPrinterCommand, value);
        }

        public bool CanRefresh => CurrentSettingStatus != SettingStatus.TransferInProcess;

        /// <summary>
        /// Requires no transfer in progress, a name, and that this printer is not the connected
        /// one. For example, with ConnectedPrinterName "A", an instance named "B" can connect while
        /// "A" cannot.
        /// </summary>
        public bool CanConnect => CanRefresh && !Connected && !string.IsNullOrEmpty(DeviceName) && 
            (string.IsNullOrEmpty(PrinterUtility.ConnectedPrinterName) || PrinterUtility.ConnectedPrinterName != DeviceName);

        public bool DisplayMileage => false;

        public long? Mileage => null;

        public RelayCommand RefreshCommand
        {
            get => GetValue<RelayCommand>(c => c.RefreshCommand);
            set => SetValue(c => c.RefreshCommand, value);
        }

        public string SerialNumber => "N/A";

        public bool Connected => PrinterUtility.ConnectedPrinterName == DeviceName;

        public bool CanUnassign => Connected;

        /// <summary>
        /// Always clears the list on the UI thread, then refills it from the helper only for the
        /// connected printer, so a printer that is not connected shows an empty list.
        /// </summary>
        public void Refresh(bool forceRefresh, bool? refreshLocalId = false)
        {
            QueueErrors.ClearOnUi();
            if (Connected)
                QueueErrors.AddRangeOnUi(PrinterUtility.GetPrinterErrors(DeviceName));
        }

        private void PublishArmoryDeviceChangedEvent()
        {

            // The flag starts true. When it is false, property setters still store values but
            // publish nothing.
            if (!_shouldPublish) return;

            // IsEnabled carries the connection state at the moment of publishing, and the group is
            // sent as the key of the selected pair.
            var armoryDeviceChangedEventArgs = new ArmoryDeviceChangedEventArgs.Builder(this)
               .SetId(Id)
               .SetName(DeviceName)
               .SetArmoryDeviceGroup(SelectedGroupName.Key)
               .SetIsEnabled(Connected)
               .Build();
            _eventHub.Publish(armoryDeviceChangedEventArgs);
        }

        private void Connect()
        {
            // Rechecks CanConnect so an invocation made after the state changed does nothing.
            if (!CanConnect) return;

            PrinterUtility.ConnectPrinter(DeviceName);
            // Connected is computed from the helper rather than stored, so the view learns the new
            // state only through this explicit notification. Errors are reloaded afterwards to
            // match it.
            OnPropertyChanged((x => x.Connected));
            Refresh(false);

            NotifyConnectionSuccess();
        }

        /// <summary>
        /// Called by the page view model for the selected printer, with no CanConnect-style guard.
        /// Once this printer is no longer the connected one, the reloaded error list stays empty.
        /// </summary>
        public void Disconnect()
        {
            PrinterUtility.DisconnectPrinter(DeviceName);
            OnPropertyChanged((x => x.Connected));
            Refresh(false);

            NotifyConnectionDisconnected();
        }

        public ObservableCollection<string> QueueErrors
        {
            get => GetValue<ObservableCollection<string>>(c => c.QueueErrors);
            set => SetValue(c => c.QueueErrors, value);
        }

        private void TestPrinter()
        {
            PrinterUtility.PrintTest();
        }

        private void NotifyConnectionSuccess()
        {
            _notificationService.Success(DisplayResources.DeviceConnectedFormat.FormatWith(DeviceName, DeviceType.PrinterDevice.ToName()));
        }

        private void NotifyConnectionError()
        {
            _notificationService.Error(DisplayResources.DeviceConnectionFailedFormat.FormatWith(DeviceName, DeviceType.PrinterDevice.ToName()));
        }

        private void NotifyConnectionDisconnected()
        {
            _notificationService.Success(DisplayResources.DeviceDisconnectedFormat.FormatWith(DeviceName, DeviceType.PrinterDevice.ToName()));
        }


        protected override void Dispose(bool disposing)
        {
            // The lock makes concurrent Dispose calls run one at a time, and the Disposed check
            // returns early on any later call.
            lock (this)
            {
                if (Disposed) return;

                if (disposing)
                {
                }

                base.Dispose(disposing);
            }
        }
    }
}
