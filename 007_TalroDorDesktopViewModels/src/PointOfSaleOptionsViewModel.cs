/*
 * Holds a point-of-sale settings page with two bindable lists of device sub-pages, one for EMV
 * readers and one for receipt printers. On construction it resolves a TCP device finder and an
 * event hub from the container, builds its commands and starts a network search on a thread-pool
 * thread. Each EMV reader result whose MAC address is not already listed is wrapped in an
 * UpdateDeviceViewModel, added on the UI thread and announced through the event hub. The add and
 * remove methods hook or unhook a property-changed handler on each entry and raise change notices
 * for the found and connected counts. Page load and unload are passed on to every listed device.
 */
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.ViewModels;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
    public class PointOfSaleOptionsViewModel : IceSubPageViewModel<PointOfSaleOptionsViewModel>
    {
        #region Properties
        protected ITcpDeviceFinder TcpDeviceFinder { get; set; }
        IEventHub EventHub { get; set; }

        /// <summary>
        /// Entries are typed as IIceSubPageViewModel, but the counting and disconnect code only
        /// looks at UpdateDeviceViewModel entries, so any other entry is shown but never counted.
        /// </summary>
        public ObservableCollection<IIceSubPageViewModel> EmvReaders
        {
            get => GetValue<ObservableCollection<IIceSubPageViewModel>>(c => c.EmvReaders);
            set => SetValue(c => c.EmvReaders, value);
        }

        public ObservableCollection<IIceSubPageViewModel> ReceiptPrinters
        {
            get => GetValue<ObservableCollection<IIceSubPageViewModel>>(c => c.ReceiptPrinters);
            set => SetValue(c => c.ReceiptPrinters, value);
        }

        #endregion

        #region Constructors

        public PointOfSaleOptionsViewModel()
        {
            TcpDeviceFinder = Container.GetObject<ITcpDeviceFinder>(); 
            EventHub = Container.GetObject<IEventHub>();
            EmvReaders = new ObservableCollection<IIceSubPageViewModel>();
            ReceiptPrinters = new ObservableCollection<IIceSubPageViewModel>();
            // Both unassign commands cast their parameter to UpdateDeviceViewModel, so a parameter
            // of another type throws InvalidCastException, and a null parameter fails when its
            // ConfigurableDeviceViewModel is read.
            RefreshCommand = new RelayCommand(p => RefreshDevices());
            UnassignCommandEmvReader = new RelayCommand(p => DisconnectEmvReader((UpdateDeviceViewModel)p));
            UnassignCommandReceiptPrinter = new RelayCommand(p => DisconnectPrinter((UpdateDeviceViewModel)p));

            // The commands are assigned before the search is queued because AddEmvReader passes
            // UnassignCommandEmvReader into each new entry's builder.
            ThreadPool.QueueUserWorkItem(x => FindDevices());
        }
        #endregion

        #region Implements IPageViewModel


        public DeviceType DeviceType => DeviceType.EMVReader;

        public override string DisplayName => DisplayResources.PointOfSales;

        public ICommand RefreshCommand
        {
            get => GetValue<ICommand>(c => c.RefreshCommand);
            set => SetValue(c => c.RefreshCommand, value);
        }

        public ICommand UnassignCommandEmvReader
        {
            get => GetValue<ICommand>(c => c.UnassignCommandEmvReader);
            set => SetValue(c => c.UnassignCommandEmvReader, value);
        }

        public ICommand UnassignCommandReceiptPrinter
        {
            get => GetValue<ICommand>(c => c.UnassignCommandReceiptPrinter);
            set => SetValue(c => c.UnassignCommandReceiptPrinter, value);
        }

        public SettingStatus RefreshStatus
        {
            get => GetValue<SettingStatus>(c => c.RefreshStatus);
            set => SetValue(c => c.RefreshStatus, value);
        }

        public bool IsSelectingDevice
        {
            get => GetValue<bool>(c => c.IsSelectingDevice);
            set => SetValue(c => c.IsSelectingDevice, value);
        }
        #endregion

        #region Helpers
        /// <summary>
        /// This value and the counts below do not raise their own change notices; the add, remove
        /// and property-changed handlers raise them by hand.
        /// </summary>
        public bool EmvReaderDeviceFound => EmvReaders.Any();

        public int ConnectedModules
        {
            get
            {
                // Counts entries whose inner model is an EmvReaderDeviceViewModel with Connected
                // set. For example, three reader entries with two marked connected give 2.
                var ret = EmvReaders.OfType<UpdateDeviceViewModel>().Select(x => x.ConfigurableDeviceViewModel).OfType<EmvReaderDeviceViewModel>().Count(x => x.Connected);
                return ret;
            }
        }

        public bool PrinterDeviceFound => ReceiptPrinters.Any();

        public int ConnectedPrinters
        {
            get
            {
                var ret = ReceiptPrinters.OfType<UpdateDeviceViewModel>().Select(x => x.ConfigurableDeviceViewModel).OfType<PrinterDeviceViewModel>().Count(x => x.Connected);
                return ret;
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The base page handling runs first, then each child sub-page gets the same call, so
        /// children follow this page's load and unload state.
        /// </summary>
        public override void PageLoaded()
        {
            base.PageLoaded();

            foreach (var device in EmvReaders)
                device.PageLoaded();
            foreach (var device in ReceiptPrinters)
                device.PageLoaded();
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();

            foreach (var device in EmvReaders)
                device.PageUnloaded();
            foreach (var device in ReceiptPrinters)
                device.PageUnloaded();
        }
        #endregion

        #region Functions
        /// <summary>
        /// Because the method is async void, callers can't await it. The change notices fire only
        /// after AddOnUi finishes, so bindings re-read the count with the new entry present.
        /// </summary>
        public async void AddEmvReader(UpdateDeviceViewModel updateDevice)
        {
            updateDevice.PropertyChanged += UpdateDevicePropertyChanged;
            await EmvReaders.AddOnUi(updateDevice);
            OnPropertyChanged(c => c.EmvReaderDeviceFound);
            OnPropertyChanged(c => c.ConnectedModules);
        }

        /// <summary>
        /// The handler is unhooked so a removed entry no longer triggers connection recounts.
        /// </summary>
        public async void RemoveEmvReader(UpdateDeviceViewModel updateDevice)
        {
            updateDevice.PropertyChanged -= UpdateDevicePropertyChanged;
            await EmvReaders.RemoveOnUi(updateDevice);
            OnPropertyChanged(c => c.EmvReaderDeviceFound);
            OnPropertyChanged(c => c.ConnectedModules);
        }

        public async void AddPrinter(UpdateDeviceViewModel updateDevice)
        {
            updateDevice.PropertyChanged += UpdateDevicePropertyChanged;
            await ReceiptPrinters.AddOnUi(updateDevice);
            OnPropertyChanged(c => c.PrinterDeviceFound);
            OnPropertyChanged(c => c.ConnectedPrinters);
        }

        public async void RemovePrinter(UpdateDeviceViewModel updateDevice)
        {
            updateDevice.PropertyChanged -= UpdateDevicePropertyChanged;
            await ReceiptPrinters.RemoveOnUi(updateDevice);
            OnPropertyChanged(c => c.PrinterDeviceFound);
            OnPropertyChanged(c => c.ConnectedPrinters);
        }

        /// <summary>
        /// Only results typed as EMV readers are kept. Other device types from the finder are
        /// ignored.
        /// </summary>
        private async void FindDevices()
        {
            var devices = await TcpDeviceFinder.FindDevices();
            foreach (var tcpDeviceFindResult in devices)
            {
                if (tcpDeviceFindResult.DeviceType == PelbeNo.Common.Enums.DeviceType.EMVReader)
                    AddEmvReader(tcpDeviceFindResult);
            }
        }

        /// <summary>
        /// Each listed device gets Refresh(false, false) and then the network is searched again,
        /// all on a thread-pool thread. Readers found again are skipped by the MAC check in
        /// AddEmvReader.
        /// </summary>
        void RefreshDevices()
        {
            ThreadPool.QueueUserWorkItem(s =>
            {
                EmvReaders.OfType<UpdateDeviceViewModel>().ForEach(x => x.ConfigurableDeviceViewModel.Refresh(false, false));
                ReceiptPrinters.OfType<UpdateDeviceViewModel>().ForEach(x => x.ConfigurableDeviceViewModel.Refresh(false, false));
                FindDevices();
            });            
        }

        private void DisconnectEmvReader(UpdateDeviceViewModel updateDeviceViewModel)
        {
            // Returns at once if the command's entry does not wrap an EMV reader model.
            if(!(updateDeviceViewModel.ConfigurableDeviceViewModel is EmvReaderDeviceViewModel deviceViewModel))
                return;

            var emvDevices = EmvReaders.OfType<UpdateDeviceViewModel>().Select(x => x.ConfigurableDeviceViewModel).OfType<EmvReaderDeviceViewModel>();
            foreach (var device in emvDevices)
            {
                // A reader that is uploading a logo is never disconnected, even when it matches
                // the Id.
                if (device.UploadingLogo)
                    continue;

                // Every listed reader that is connected and shares the clicked entry's Id is
                // disconnected, not only the entry passed in.
                if (device.Connected && device.Id == deviceViewModel.Id)
                {
                    device.Disconnect();
                }
            }
        }

        private void AddEmvReader(ITcpDeviceFindResult tcpDeviceFindResult)
        {
            // Duplicates are found by MAC address among EMV-reader entries, so a second result for
            // the same MAC adds nothing and publishes no event.
            if(EmvReaders.ToList().OfType<UpdateDeviceViewModel>().Any(x=>x.DeviceType == DeviceType.EMVReader && x.MacAddress == tcpDeviceFindResult.MacAddress))
                return;
            var deviceInfo = new CustomDeviceInformation
            {
                DeviceType = DeviceType.EMVReader,
                SoftwareVersion = tcpDeviceFindResult.ApplicationVersion,
                Address = tcpDeviceFindResult.MacAddress
            };
            // The entry carries the reader's unassign command, MAC and IP address. The IP is later
            // compared in UpdateDevicePropertyChanged to decide Connected.
            var us = UpdateDeviceViewModel
                .MakeBuilder(deviceInfo)
                .SetUnassignDeviceCommand(UnassignCommandEmvReader)
                .SetMacAddress(tcpDeviceFindResult.MacAddress)
                .SetIpAddress(tcpDeviceFindResult.IpAddress)
                .Build();
            AddEmvReader(us);

            // The event is published after the add has been started and carries the MAC and IP so
            // listeners can contact the reader.
            EventHub.Publish(new EmvReaderFoundEventArgs(this, tcpDeviceFindResult.MacAddress, tcpDeviceFindResult.IpAddress));
        }

        private void UpdateDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a swap of an entry's ConfigurableDeviceViewModel triggers work. Other property
            // changes are ignored.
            if (e.PropertyName == GetPropertyName<UpdateDeviceViewModel>(c => c.ConfigurableDeviceViewModel))
            {
                var emvDevices = EmvReaders.OfType<UpdateDeviceViewModel>();
                foreach (var device in emvDevices)
                {
                    // Connected is recomputed for every reader by comparing its IP with the one
                    // EmvHelper reports. With readers at IPs A and B and the helper reporting A,
                    // the first becomes connected, the second not, and ConnectedModules reads 1.
                    if (device.ConfigurableDeviceViewModel is EmvReaderDeviceViewModel emv)
                        emv.Connected = EmvHelper.Instance.ConnectedIpAddress == emv.IpAddress;
                }

                OnPropertyChanged(c => c.ConnectedModules);
                OnPropertyChanged(c => c.ConnectedPrinters);
            }
        }

        private void DisconnectPrinter(UpdateDeviceViewModel updateDeviceViewModel)
        {
            // Works like DisconnectEmvReader but for printer models, with no logo-upload guard.
            if (!(updateDeviceViewModel.ConfigurableDeviceViewModel is PrinterDeviceViewModel deviceViewModel))
                return;

            var emvDevices = ReceiptPrinters.OfType<UpdateDeviceViewModel>().Select(x => x.ConfigurableDeviceViewModel).OfType<PrinterDeviceViewModel>();
            foreach (var device in emvDevices)
            {
                if (device.Connected && device.Id == deviceViewModel.Id)
                {
                    device.Disconnect();
                }
            }
        }

        private void AddPrinter(string printerName)
        {
            // Printers are matched by POS type and device name, so each printer name appears at
            // most once.
            if (ReceiptPrinters.OfType<UpdateDeviceViewModel>().Any(x => x.DeviceType == DeviceType.POS && x.ConfigurableDeviceViewModel.DeviceName == printerName))
                return;

            // The printer's name doubles as its address and the software version is fixed. No MAC
            // or IP is set on the builder.
            var deviceInfo = new CustomDeviceInformation
            {
                DeviceType = DeviceType.POS,
                SoftwareVersion = "1.0",
                Address = printerName
            };
            var us = UpdateDeviceViewModel
                .MakeBuilder(deviceInfo)
                .SetUnassignDeviceCommand(UnassignCommandReceiptPrinter)
                .Build();
            ((PrinterDeviceViewModel)us.ConfigurableDeviceViewModel).DeviceName = printerName;
            AddPrinter(us);

            EventHub.Publish(new PrinterFoundEventArgs(this, printerName, ""));
        }
        #endregion
    }
}
