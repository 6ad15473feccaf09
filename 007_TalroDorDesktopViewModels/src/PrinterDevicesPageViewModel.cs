/*
 * Keeps the printer settings page's list of printers, each wrapped as an UpdateDeviceViewModel sub
 * page around a PrinterDeviceViewModel. Names come from ReceiptPrinterHelper on a thread-pool
 * thread, first from the constructor and again from RefreshCommand. Names already listed are
 * skipped; each new one is added on the UI thread and announced with a PrinterFoundEventArgs.
 * PrinterDeviceFound and ConnectedPrinters are computed from SubPages and re-notified when a sub
 * page is added, removed or has its ConfigurableDeviceViewModel changed.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common;
using Container = PelbeNo.Common.Container;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PrinterUtility = TalroDor.Desktop.ViewModels.Printers.ReceiptPrinterHelper;

namespace TalroDor.Desktop.ViewModels
{
    public class PrinterDevicesPageViewModel : IceSubPageViewModel<PrinterDevicesPageViewModel>
    {
        protected ITcpDeviceFinder TcpDeviceFinder { get; set; }
        private IArmoryService ArmoryService { get; set; }

        public PrinterDevicesPageViewModel() : base()
        {
            TcpDeviceFinder = Container.GetObject<ITcpDeviceFinder>();
            ArmoryService = Container.GetObject<IArmoryService>();

            SubPages = new ObservableCollection<IIceSubPageViewModel>();
            DeviceType = DeviceType.PrinterDevice;

            RefreshCommand = new RelayCommand(p => RefreshPrinters());
            UnassignCommand = new RelayCommand(p => DisconnectPrinter((UpdateDeviceViewModel)p));

            // The search runs on a thread-pool thread, so the constructor returns before any
            // printer is listed and sub pages appear later.
            ThreadPool.QueueUserWorkItem(x => FindPrinters());
        }

        public ObservableCollection<IIceSubPageViewModel> SubPages
        {
            get => GetValue<ObservableCollection<IIceSubPageViewModel>>(c => c.SubPages);
            set => SetValue(c => c.SubPages, value);
        }

        public DeviceType DeviceType
        {
            get => GetValue<DeviceType>(c => c.DeviceType);
            set => SetValue(c => c.DeviceType, value);
        }

        public override string DisplayName => DisplayResources.Printers;

        public ICommand RefreshCommand
        {
            get => GetValue<ICommand>(c => c.RefreshCommand);
            set => SetValue(c => c.RefreshCommand, value);
        }

        public ICommand UnassignCommand
        {
            get => GetValue<ICommand>(c => c.UnassignCommand);
            set => SetValue(c => c.UnassignCommand, value);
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

        /// <summary>
        /// Computed rather than stored, so it relies on AddPrinter and RemovePrinter raising its
        /// notification.
        /// </summary>
        public bool PrinterDeviceFound => SubPages.Any();

        public int ConnectedPrinters
        {
            get
            {
                // Counts sub pages whose device is a PrinterDeviceViewModel reporting Connected.
                // Since Connected compares against one helper name, the result is 0 or 1 when all
                // names differ.
                var hack = SubPages.OfType<UpdateDeviceViewModel>()
                    .Select(x => x.ConfigurableDeviceViewModel)
                    .OfType<PrinterDeviceViewModel>()
                    .Count(x => x.Connected);

                return hack;
            }
        }

        public override void PageLoaded()
        {
            base.PageLoaded();
            foreach (var subPageViewModel in SubPages)
                subPageViewModel.PageLoaded();
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();
            foreach (var subPageViewModel in SubPages)
                subPageViewModel.PageUnloaded();
        }

        /// <summary>
        /// async void, so callers cannot await it and the notifications below run only after the
        /// UI-thread add completes.
        /// </summary>
        public async void AddPrinter(UpdateDeviceViewModel updateDevice)
        {
            updateDevice.PropertyChanged += UpdateDevicePropertyChanged;
            await SubPages.AddOnUi(updateDevice);

            OnPropertyChanged(c => c.PrinterDeviceFound);
            OnPropertyChanged(c => c.ConnectedPrinters);
        }

        public async void RemovePrinter(UpdateDeviceViewModel updateDevice)
        {
            updateDevice.PropertyChanged -= UpdateDevicePropertyChanged;
            await SubPages.RemoveOnUi(updateDevice);

            OnPropertyChanged(c => c.PrinterDeviceFound);
            OnPropertyChanged(c => c.ConnectedPrinters);
        }

        private void FindPrinters() {

            var printerNames = PrinterUtility.GetAllPrinterNames();
            // The method group resolves to the string overload, so each name goes through the
            // duplicate check.
            printerNames.ForEach(AddPrinter);
            
        }

        private void RefreshPrinters()
        {
            // Runs off the UI thread. Listed printers reload their error lists first, then newly
            // reported names are added. No sub page is removed here.
            ThreadPool.QueueUserWorkItem(s => {
                SubPages.OfType<UpdateDeviceViewModel>().ForEach(x => x.ConfigurableDeviceViewModel.Refresh(false));
                FindPrinters();
            });
        }

        private void DisconnectPrinter(UpdateDeviceViewModel updateDeviceViewModel) {

            // UnassignCommand passes its parameter cast to UpdateDeviceViewModel. Sub pages not
            // wrapping a printer are ignored.
            if (updateDeviceViewModel.ConfigurableDeviceViewModel is not PrinterDeviceViewModel selectedPrinter) return;

            var printers = SubPages.OfType<UpdateDeviceViewModel>().Select(x => x.ConfigurableDeviceViewModel).OfType<PrinterDeviceViewModel>();

            foreach(var printer in printers) {

                // Matching is by Id, not by reference, and only connected printers are
                // disconnected.
                if(printer.Connected && printer.Id == selectedPrinter.Id) {
                    printer.Disconnect();
                }
            }

        }
        private void AddPrinter(string printerName)
        {
            
            // Skips a name already listed as a printer, so a second refresh reporting the same
            // printer adds nothing.
            if (SubPages.OfType<UpdateDeviceViewModel>()
                .Any(x => x.DeviceType == DeviceType.PrinterDevice &&
                x.ConfigurableDeviceViewModel.DeviceName == printerName))
            {
                return;
            }
            
            var info = new CustomDeviceInformation
            {
                DeviceType = DeviceType.PrinterDevice,
                SoftwareVersion = "1.0",
                Address = printerName
            };
            // Attaches this page's UnassignCommand. The cast below assumes a PrinterDevice sub
            // page wraps a PrinterDeviceViewModel.
            var device = UpdateDeviceViewModel.MakeBuilder(info).SetUnassignDeviceCommand(UnassignCommand).Build();
            ((PrinterDeviceViewModel)device.ConfigurableDeviceViewModel).DeviceName = printerName;
           AddPrinter(device);
            // Published while the UI-thread add may still be pending, because AddPrinter is not
            // awaited.
            EventHub.Publish(new PrinterFoundEventArgs(this, printerName, ""));
        }

        private void UpdateDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
            // Only a replaced ConfigurableDeviceViewModel triggers a recount; other sub page
            // property changes are ignored.
            if (e.PropertyName == GetPropertyName<UpdateDeviceViewModel>(c => c.ConfigurableDeviceViewModel))
            {
                OnPropertyChanged(c => c.ConnectedPrinters);
            }
        }
    }
}
