/*
 * Keeps the list of command center modules shown as sub-pages and exposes summary values about
 * them for binding. The constructor resolves services from the container, loads or generates the
 * Zigbee address, wires the commands and starts a refresh on the thread pool. A refresh refreshes
 * each device, drops Ethernet entries whose TCP link is down, searches the network and adds newly
 * found Ethernet modules on the UI thread. AddCcm and RemoveCcm change SubPages, hook or unhook
 * each entry's PropertyChanged, and raise notifications for the summary properties, which are
 * computed from SubPages rather than stored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Input;
using TalroDor.Common.EventArguments;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports;
using PelbeNo.IO.Ports.IP;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Utility;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Extensions;
using PelbeNo.Windows.Utility;
using PelbeNo.Windows.ViewModels;
using Container = PelbeNo.Common.Container;

namespace TalroDor.Desktop.ViewModels
{
    public partial class CcmDevicesPageViewModel : IceSubPageViewModel<CcmDevicesPageViewModel>
    {
        #region "private parameters"

        /// <summary>
        /// Used by FindEthernetCcms to search the network for EthernetCcm devices; set from the
        /// container in the constructor.
        /// </summary>
        protected ITcpDeviceFinder TcpDeviceFinder { get; set; }

        private IArmoryService ArmoryService { get; set; }

        private ISystemInformationService SystemInformationService { get; set; }

        #endregion

        #region "constructor"

        public CcmDevicesPageViewModel()
        {
            // SystemInformationService is resolved before InitalizeZigbeeMyAddress runs, because
            // that method reads from it. UnassignCommand is assigned before the refresh is queued,
            // because AddEthernetCcm passes it to every built entry.
            this.TcpDeviceFinder = Container.GetObject<ITcpDeviceFinder>();
            this.ArmoryService = Container.GetObject<IArmoryService>();
            this.SubPages = new ObservableCollection<IIceSubPageViewModel>();
            this.SystemInformationService = Container.GetObject<ISystemInformationService>();
            this.DeviceType = DeviceType.Ccm;
            this.InitalizeZigbeeMyAddress();

            this.RefreshCommand = new RelayCommand((p) => this.RefreshCcms());
            // The command parameter is expected to be the UpdateDeviceViewModel of the row being
            // unassigned.
            this.UnassignCommand = new RelayCommand((p) => this.DisconnectEthernetCcm((UpdateDeviceViewModel) p));
            this.GenerateMyAddress = new RelayCommand((p) => this.OnGenerateMyAddress());

            // Runs the first refresh off the calling thread so the constructor returns without
            // waiting for network discovery.
            ThreadPool.QueueUserWorkItem((x) => this.RefreshCcms());
        }
        #endregion
        #region "view model properties"

        public ObservableCollection<IIceSubPageViewModel> SubPages
        {
            get { return this.GetValue(c => c.SubPages); }
            set { this.SetValue(c => c.SubPages, value); }
        }

        public DeviceType DeviceType
        {
            get { return this.GetValue(c => c.DeviceType); }
            set { this.SetValue(c => c.DeviceType, value); }
        }


        public override string DisplayName
        {
            get { return "CCM"; }
        }

        public ICommand RefreshCommand
        {
            get { return this.GetValue(c => c.RefreshCommand); }
            set { this.SetValue(c => c.RefreshCommand, value); }
        }

        public ICommand UnassignCommand
        {
            get { return this.GetValue(c => c.UnassignCommand); }
            set { this.SetValue(c => c.UnassignCommand, value); }
        }

        public ICommand GenerateMyAddress
        {
            get { return this.GetValue(c => c.GenerateMyAddress); }
            set { this.SetValue(c => c.GenerateMyAddress, value); }
        }

        public SettingStatus RefreshStatus
        {
            get { return this.GetValue(c => c.RefreshStatus); }
            set { this.SetValue(c => c.RefreshStatus, value); }
        }

        public bool IsSelectingDevice
        {
            get { return this.GetValue(c => c.IsSelectingDevice); }
            set { this.SetValue(c => c.IsSelectingDevice, value); }
        }

        /// <summary>
        /// Computed on each read, so AddCcm and RemoveCcm raise its change notification explicitly.
        /// </summary>
        public bool CcmDeviceFound => this.SubPages.Any();

        /// <summary>
        /// Serial modules count whether or not they are connected, while Ethernet modules count
        /// only when Connected. For example, 2 serial modules and 3 Ethernet modules with 1
        /// connected give 2 + 1 = 3.
        /// </summary>
        public int ConnectedModules
        {
            get
            {
                int serialModuleCount = this.SubPages
                    .OfType<UpdateDeviceViewModel>().Select(x => x.ConfigurableDeviceViewModel)
                    .OfType<ConfigurableCommandCenterModuleViewModel>().Count();

                int ethernetModuleCount = this.SubPages
                    .OfType<UpdateDeviceViewModel>().Select(x => x.ConfigurableDeviceViewModel)
                    .OfType<ConfigurableEthernetCommandCenterModuleViewModel>().Count(x => x.Connected);

                return serialModuleCount + ethernetModuleCount;
            }
        }

        /// <summary>
        /// Collects channels from the serial modules and the connected Ethernet modules, drops null
        /// or empty values and removes duplicates, keeping first-seen order. For example, serial
        /// "11" with Ethernet "11" and "15" gives "11, 15".
        /// </summary>
        public string ConnectedChannels
        {
            get
            {
                var serialChannel = this.SubPages.OfType<UpdateDeviceViewModel>().Select(x => x.ConfigurableDeviceViewModel)
                    .OfType<ConfigurableCommandCenterModuleViewModel>().Select(x => x.SelectedZigbeeChannel).ToList();
                var ethernetChannel = this.SubPages.OfType<UpdateDeviceViewModel>().Select(x => x.ConfigurableDeviceViewModel)
                    .OfType<ConfigurableEthernetCommandCenterModuleViewModel>().Where(x => x.Connected).Select(x => x.SelectedZigbeeChannel).ToList();
                serialChannel.AddRange(ethernetChannel);
                return string.Join(", ", serialChannel.Where(x => !string.IsNullOrEmpty(x)).Distinct());
            }
        }

        /// <summary>
        /// The two counts are taken independently, so a connected module without auto-connect still
        /// counts toward the total. With no Ethernet modules the result is 0 &gt;= 0, which is
        /// true; with 2 auto-connect modules and 1 connected it is false.
        /// </summary>
        public bool EthernetAutoConnectSuccess
        {
            get
            {
                int ethernetConnectedCount = this.SubPages
                    .OfType<UpdateDeviceViewModel>().Select(x => x.ConfigurableDeviceViewModel)
                    .OfType<ConfigurableEthernetCommandCenterModuleViewModel>().Count(x => x.Connected);


                int ethernetEnabledCount = this.SubPages
                    .OfType<UpdateDeviceViewModel>().Select(x => x.ConfigurableDeviceViewModel)
                    .OfType<ConfigurableEthernetCommandCenterModuleViewModel>().Count(x => x.AutoConnectionEnabled);

                return ethernetConnectedCount >= ethernetEnabledCount;
            }
        }

        public short ZigbeeMyAddress
        {
            get { return this.GetValue(c => c.ZigbeeMyAddress); }
            set { this.SetValue(c => c.ZigbeeMyAddress, value); }
        }
        #endregion
        #region "view model event handler"

        /// <summary>
        /// Forwards the load to every current sub-page after the base handling.
        /// </summary>
        public override void PageLoaded()
        {
            base.PageLoaded();

            foreach (var subpage in this.SubPages)
            {
                subpage.PageLoaded();
            }
        }

        public override void PageUnloaded()
        {
            base.PageUnloaded();

            foreach (var subpage in this.SubPages)
            {
                subpage.PageUnloaded();
            }
        }
        #endregion

        #region "private methods"


        /// <summary>
        /// Subscribes before adding, so changes raised by the entry once it is listed are observed.
        /// The summary notifications follow the awaited UI-thread add, so bindings recompute
        /// against the updated list.
        /// </summary>
        public async void AddCcm(UpdateDeviceViewModel updateDevice)
        {
            updateDevice.PropertyChanged += this.UpdateDevicePropertyChanged;
            await this.SubPages.AddOnUi(updateDevice);


            this.OnPropertyChanged(c => c.CcmDeviceFound);
            this.OnPropertyChanged(c => c.ConnectedModules);
            this.OnPropertyChanged(c => c.ConnectedChannels);
            this.OnPropertyChanged(c => c.EthernetAutoConnectSuccess);
        }

        private void RemoveEthernetCcm(UpdateDeviceViewModel updateDevice)
        {
            // Only EthernetCommandCenter entries are taken, because the cast below assumes an Ethernet
            // module view model. Serial modules are never removed here.
            if (updateDevice == null || updateDevice.DeviceType != DeviceType.EthernetCommandCenter) return;

            var ccm = (ConfigurableEthernetCommandCenterModuleViewModel) updateDevice.ConfigurableDeviceViewModel;

            // Disposes the Ethernet module view model before the entry leaves SubPages.
            ccm.Dispose();

            this.RemoveCcm(updateDevice);
        }

        /// <summary>
        /// Unsubscribes first, so a removed entry no longer triggers summary recalculations.
        /// </summary>
        public async void RemoveCcm(UpdateDeviceViewModel updateDevice)
        {
            updateDevice.PropertyChanged -= this.UpdateDevicePropertyChanged;
           
            await this.SubPages.RemoveOnUi(updateDevice);

            this.OnPropertyChanged(c => c.CcmDeviceFound);
            this.OnPropertyChanged(c => c.ConnectedModules);
            this.OnPropertyChanged(c => c.ConnectedChannels);
            this.OnPropertyChanged(c => c.EthernetAutoConnectSuccess);
        }

        private void RefreshCcms()
        {
             // Runs on a thread pool thread. RefreshStatus is set through UiThread because it is
             // bound. Discovery starts after the stale entries are removed and a 100 ms pause has
             // passed.
             ThreadPool.QueueUserWorkItem(async (s) =>
             { 
               await UiThread.Invoke(() => this.RefreshStatus = SettingStatus.InProgress);
               this.SubPages.OfType<UpdateDeviceViewModel>().ForEach(x => x.ConfigurableDeviceViewModel.Refresh(false, false));
               this.RemoveNotConnectedCcms();
               Thread.Sleep(100);
               await this.FindEthernetCcms();
               await UiThread.Invoke(() => this.RefreshStatus = SettingStatus.Completed);
           });
        }

        /// <summary>
        /// Copies the matches with ToList before removing any, so SubPages is not enumerated while
        /// RemoveEthernetCcm changes it.
        /// </summary>
        private void RemoveNotConnectedCcms()
        {
            var removeList = this.SubPages.OfType<UpdateDeviceViewModel>().Where(x => x.DeviceType == DeviceType.EthernetCommandCenter && !x.TcpCommunicator.Connected).ToList();

            removeList.ForEach(this.RemoveEthernetCcm);
        }

        /// <summary>
        /// InitalizeZigbeeMyAddress passes the information it already loaded, while the command
        /// calls with none and loads fresh. Random.Next(1, 32765) yields 1 through 32764 and never
        /// 0, the value InitalizeZigbeeMyAddress reads as unset. The address is written to the view
        /// model and the system information, sent to the serial manager, then saved.
        /// </summary>
        private void OnGenerateMyAddress(SystemInformation systemInformation = null)
        {
            if(systemInformation == null)
                systemInformation = this.SystemInformationService.GetSystemInformation();
            
            this.ZigbeeMyAddress = systemInformation.ZigbeeMyAddress = (short) new Random().Next(1, 32765); // 0x0001 - 0x7FFC

            SerialCommandCenterModuleManager.Instance.SetAddress(this.ZigbeeMyAddress);
            this.SystemInformationService.SaveSystemInformation(systemInformation);
        }

        /// <summary>
        /// Disconnects every connected Ethernet module whose Id matches the row's. A row without an
        /// Ethernet module view model is ignored. The entry stays in SubPages, and
        /// RemoveNotConnectedCcms drops Ethernet entries whose TcpCommunicator reports not
        /// connected.
        /// </summary>
        private void DisconnectEthernetCcm(UpdateDeviceViewModel updateDeviceViewModel)
        {
            var ethernetCcmDeviceViewModelToDisconnect = updateDeviceViewModel.ConfigurableDeviceViewModel as ConfigurableEthernetCommandCenterModuleViewModel;
            if(ethernetCcmDeviceViewModelToDisconnect == null) return;

            var ethernetCcmDeviceViewModels = this.SubPages.OfType<UpdateDeviceViewModel>().Select(x => x.ConfigurableDeviceViewModel).OfType<ConfigurableEthernetCommandCenterModuleViewModel>();
            foreach (var ethernetCcmDeviceViewModel in ethernetCcmDeviceViewModels)
            {
                if (ethernetCcmDeviceViewModel.Connected && ethernetCcmDeviceViewModel.Id == ethernetCcmDeviceViewModelToDisconnect.Id)
                {
                    ethernetCcmDeviceViewModel.Disconnect();
                }
            }
        }

        /// <summary>
        /// Searches the network for Ethernet command center modules and adds each one found on
        /// the UI thread.
        /// </summary>
        private async System.Threading.Tasks.Task FindEthernetCcms()
        {
            // Each result is added in turn, and each UI-thread add is awaited before the next.
            foreach (var tcpDeviceFindResult in await this.TcpDeviceFinder.FindDevices(DeviceType.EthernetCcm))
                await UiThread.Invoke(() => this.AddEthernetCcm(tcpDeviceFindResult));
        }

        /// <summary>
        /// Matches existing entries by MAC address. A connected match is kept as is. A disconnected
        /// match is disposed and replaced by a new entry built from the find result's communicator
        /// and IP address.
        /// </summary>
        private void AddEthernetCcm(ITcpDeviceFindResult tcpDeviceFindResult)
        {
            var uvm = this.SubPages.OfType<UpdateDeviceViewModel>().FirstOrDefault(x => x.DeviceType == DeviceType.EthernetCommandCenter && x.TcpCommunicator.MacAddress == tcpDeviceFindResult.MacAddress);

            if (uvm != null && uvm.TcpCommunicator.Connected)
            {
                return;
            }

            this.RemoveEthernetCcm(uvm);

            var deviceInformation = new CustomDeviceInformation
            {
                DeviceType = DeviceType.EthernetCommandCenter,
                SoftwareVersion = tcpDeviceFindResult.ApplicationVersion
            };

            var updateDeviceViewModel =
                UpdateDeviceViewModel.MakeBuilder(deviceInformation)
                    .SetTcpCommunicator(tcpDeviceFindResult.TcpCommunicator)
                    .SetIpAddress(tcpDeviceFindResult.IpAddress)
                    .SetUnassignDeviceCommand(this.UnassignCommand)
                    .Build();

            this.AddCcm(updateDeviceViewModel);
            // Announces the found module, its device information and its communicator to other
            // subscribers.
            EventHub.Publish(new EthernetCcmFoundEventArgs(this, deviceInformation, tcpDeviceFindResult.TcpCommunicator, null));
        }

        /// <summary>
        /// Only a replacement of ConfigurableDeviceViewModel changes the summaries. CcmDeviceFound
        /// is not raised here because the number of entries is unchanged.
        /// </summary>
        private void UpdateDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<UpdateDeviceViewModel>(c => c.ConfigurableDeviceViewModel))
            {
                this.OnPropertyChanged(c => c.ConnectedModules);
                this.OnPropertyChanged(c => c.ConnectedChannels);
                this.OnPropertyChanged(c => c.EthernetAutoConnectSuccess);
            }
        }

        /// <summary>
        /// A stored address of 0 is treated as unset, so a new one is generated and saved.
        /// Otherwise the stored address is passed to the serial manager, so both paths end with
        /// SetAddress.
        /// </summary>
        private void InitalizeZigbeeMyAddress()
        {
            var systemInformation = this.SystemInformationService.GetSystemInformation();

            this.ZigbeeMyAddress = systemInformation.ZigbeeMyAddress;

            if (this.ZigbeeMyAddress == 0)
                this.OnGenerateMyAddress(systemInformation);
            else
                SerialCommandCenterModuleManager.Instance.SetAddress(this.ZigbeeMyAddress);
        }


        #endregion
    }
}
