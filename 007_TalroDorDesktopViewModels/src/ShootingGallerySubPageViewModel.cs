using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using TalroDor.Data;
using TalroDor.Data.SQL.EventArguments;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.IO.Ports.IP;
using System.Windows.Input;
using TalroDor.Data.Transports;
using EnumerableExtension = PelbeNo.Common.Extensions.EnumerableExtension;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    ///     Shooting Gallery view model
    /// </summary>
    public class ShootingGallerySubPageViewModel : IceSubPageViewModel<ShootingGallerySubPageViewModel>
    {
        /// <summary>
        /// Interval, in milliseconds, between heartbeat checks of the client stations; 15000 is 15
        /// seconds, and the same wait is how long an unload can take to stop the monitor loop at
        /// worst.
        /// </summary>
        private const Int32 MonitorWaitTime = 15000;
        
        private readonly IArmoryService _armoryService;
        /// <summary>
        /// Keyed by device Id and holding both clients and hosts, so a paired host can be found
        /// from a client's PairedArmoryDeviceId; every entry must also sit in one of the two
        /// observable collections.
        /// </summary>
        private readonly IDictionary<Guid, BaseShootingGalleryOptionViewModel> _baseShootingGalleryOptionViewModels;
        private readonly DeviceType[] _deviceTypes;
        private readonly IEventHub _eventHub;
        private readonly FilteredArmoryDevicesRequest _filteredArmoryDevicesRequest;
        private readonly FilteredArmoryDevicesRequest _filteredArmoryDevicesRequestForShootingGalleryClients;
        /// <summary>
        /// Set on unload and reset on load; the monitor loop runs only while it is unset.
        /// </summary>
        private readonly ManualResetEvent _manualResetEvent;
        private readonly IShootingGalleryService _shootingGalleryService;

        /// <summary>
        /// The current state decides how the select and remove commands behave, and IsAdding is
        /// true only while it is SelectedPairableHostArmoryDeviceState.
        /// </summary>
        private IShootingGallerySubPageState _shootingGallerySubPageState;

        /// <summary>
        ///     Gets the name of the display that will show up on the tab.
        /// </summary>
        /// <value>
        ///     The name of the display.
        /// </value>
        public override String DisplayName => DisplayResources.Gallery;

        /// <summary>
        ///     Gets a value indicating whether this instance is adding.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is adding; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsAdding => _shootingGallerySubPageState.Equals(SelectedPairableHostArmoryDeviceState.Instance);

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is loaded.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is loaded; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsLoaded
        {
            get { return GetValue(c => c.IsLoaded); }
            set { SetValue(c => c.IsLoaded, value); }
        }

        /// <summary>
        ///     Gets or sets the pairable host armory device view models.
        /// </summary>
        /// <value>
        ///     The pairable host armory device view models.
        /// </value>
        public ObservableCollection<PairableHostArmoryDeviceViewModel> PairableHostArmoryDeviceViewModels
        {
            get { return GetValue(c => c.PairableHostArmoryDeviceViewModels); }
            set { SetValue(c => c.PairableHostArmoryDeviceViewModels, value); }
        }

        /// <summary>
        ///     Gets or sets the ping command.
        /// </summary>
        /// <value>
        ///     The ping command.
        /// </value>
        public ICommand PingCommand
        {
            get { return GetValue(c => c.PingCommand); }
            set { SetValue(c => c.PingCommand, value); }
        }

        /// <summary>
        ///     Gets or sets the remove pairable host armory device command.
        /// </summary>
        /// <value>
        ///     The remove pairable host armory device command.
        /// </value>
        public ICommand RemovePairableHostArmoryDeviceCommand
        {
            get { return GetValue(c => c.RemovePairableHostArmoryDeviceCommand); }
            set { SetValue(c => c.RemovePairableHostArmoryDeviceCommand, value); }
        }

        /// <summary>
        ///     Gets or sets the select pairable host armory device command.
        /// </summary>
        /// <value>
        ///     The select pairable host armory device command.
        /// </value>
        public ICommand SelectPairableHostArmoryDeviceCommand
        {
            get { return GetValue(c => c.SelectPairableHostArmoryDeviceCommand); }
            set { SetValue(c => c.SelectPairableHostArmoryDeviceCommand, value); }
        }

        /// <summary>
        ///     Gets or sets the select shooting gallery client command.
        /// </summary>
        /// <value>
        ///     The select shooting gallery client command.
        /// </value>
        public ICommand SelectShootingGalleryClientCommand
        {
            get { return GetValue(c => c.SelectShootingGalleryClientCommand); }
            set { SetValue(c => c.SelectShootingGalleryClientCommand, value); }
        }

        /// <summary>
        ///     Gets or sets the shooting gallery client view models.
        /// </summary>
        /// <value>
        ///     The shooting gallery client view models.
        /// </value>
        public ObservableCollection<ShootingGalleryClientViewModel> ShootingGalleryClientViewModels
        {
            get { return GetValue(c => c.ShootingGalleryClientViewModels); }
            set { SetValue(c => c.ShootingGalleryClientViewModels, value); }
        }

        /// <summary>
        ///     Changes the state.
        /// </summary>
        /// <param name="shootingGallerySubPageState">State of the shooting gallery sub page.</param>
        public void ChangeState(IShootingGallerySubPageState shootingGallerySubPageState)
        {
            // IsAdding is computed from the state, so it must be raised by hand after each change
            // or the view keeps showing the old mode.
            _shootingGallerySubPageState = shootingGallerySubPageState;
            OnPropertyChanged(x => x.IsAdding);
        }

        /// <summary>
        ///     Handles the <see cref="E:PageLoaded" /> event.
        /// </summary>
        public override async void PageLoaded()
        {
            base.PageLoaded();

            // Devices load only once per instance; later visits rely on armory sync events to keep
            // the lists current.
            if (!IsLoaded)
            {
                // Get all the required armory devices
                FilteredArmoryDevicesResponse filteredArmoryDevicesResponse =
                    await _armoryService.GetFilteredArmoryDevicesAsync(_filteredArmoryDevicesRequest);

                // Add all the armory devices to the gallery
                filteredArmoryDevicesResponse.ArmoryDevices.OrderBy(x => x.DeviceName).ForEach(Add);

                // Get the existing armory device that are paired and link them together
                foreach (var armoryDevice in filteredArmoryDevicesResponse.ArmoryDevices.Where(x => x.DeviceType.Equals(DeviceType.ShootingGalleryClient)))
                {
                    // Verify whether there is a pairable device. A client may not be paired with a host
                    if (armoryDevice.PairedArmoryDeviceId == null)
                    {
                        continue;
                    }

                    // The client and its paired host must both have been added above; a missing
                    // key throws KeyNotFoundException, and a wrong view model type throws
                    // ArgumentException.
                    ShootingGalleryClientViewModel shootingGalleryClientViewModel = _baseShootingGalleryOptionViewModels[armoryDevice.Id] as ShootingGalleryClientViewModel ?? throw new ArgumentException();
                    PairableHostArmoryDeviceViewModel pairableHostArmoryDeviceViewModel = _baseShootingGalleryOptionViewModels[armoryDevice.PairedArmoryDeviceId.Value] as PairableHostArmoryDeviceViewModel ?? throw new ArgumentException();

                    shootingGalleryClientViewModel.UpdatePair(pairableHostArmoryDeviceViewModel);
                    // Marking the host as assigned lets removal of the host later find and unpair
                    // its client.
                    pairableHostArmoryDeviceViewModel.IsAssigned = true;
                }

                // Make sure you do not get the data again
                IsLoaded = true;
            }

            // Subscribing happens on every load and is undone on every unload, so each visit must
            // pair one load with one unload or heartbeats get handled twice.
            _eventHub.Subscribe<UdpMessageFromClientMachineEventArgs>(OnUdpMessageFromClientMachineEventArgs);

            // Reset must come before the worker is queued, or a Set left over from the last unload
            // would end the new loop at once.
            _manualResetEvent.Reset();
            ThreadPool.QueueUserWorkItem(StartMonitor);
        }

        /// <summary>
        ///     Handles the <see cref="E:PageUnloaded" /> event.
        /// </summary>
        public override async void PageUnloaded()
        {
            base.PageUnloaded();

            _eventHub.Unsubscribe<UdpMessageFromClientMachineEventArgs>(OnUdpMessageFromClientMachineEventArgs);

            // This releases the monitor thread before the awaited save, so heartbeat checks stop
            // even if saving throws.
            _manualResetEvent.Set();

            // Go through all the devices that were changed and if changes were made then save the changes back to the entity
            FilteredArmoryDevicesResponse filteredArmoryDevicesResponse = await _armoryService.GetFilteredArmoryDevicesAsync(_filteredArmoryDevicesRequestForShootingGalleryClients);
            foreach (var armoryDevice in filteredArmoryDevicesResponse.ArmoryDevices)
            {
                // Clients the screen never loaded are left alone.
                if(!_baseShootingGalleryOptionViewModels.TryGetValue(armoryDevice.Id, out BaseShootingGalleryOptionViewModel baseShootingGalleryOptionViewModel))
                {
                    continue;
                }

                ShootingGalleryClientViewModel shootingGalleryClientViewModel = baseShootingGalleryOptionViewModel as ShootingGalleryClientViewModel ?? throw new ArgumentException();
                if (!shootingGalleryClientViewModel.HasChanges)
                {
                    continue;
                }

                // A null host here clears the pairing in storage.
                armoryDevice.PairedArmoryDeviceId = shootingGalleryClientViewModel.PairableHostArmoryDeviceViewModel?.Id;
                // The stored Id is replaced with the one the save returns.
                armoryDevice.Id = _armoryService.SaveArmoryDevice(armoryDevice);
            }
        }

        #region Protected Methods

        /// <summary>
        ///     Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        ///     <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only
        ///     unmanaged resources.
        /// </param>
        protected override void Dispose(Boolean disposing)
        {
            // Locking makes the Disposed check and the unsubscribe run once when Dispose is called
            // from more than one thread.
            lock (this)
            {
                // If this object has already been disposed, don't dispose it again.
                if (Disposed)
                {
                    return;
                }

                if (disposing)
                {
                    // Dispose-only, i.e. non-finalizable logic
                    // Unsubscribe from the Global Event helper
                    EventHub.Unsubscribe<ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);
                }

                // Call the base class implementation.
                base.Dispose(disposing);
            }
        }

        #endregion

        #region Private Methods

        private void Add(ArmoryDevice armoryDevice)
        {
            // Any type other than a shooting gallery client is treated as a pairable host.
            if (DeviceType.ShootingGalleryClient.Equals(armoryDevice.DeviceType))
            {
                AddShootingGalleryClientViewModel(armoryDevice);
                return;
            }

            AddPairableHostArmoryDeviceViewModel(armoryDevice);
        }

        private void AddPairableHostArmoryDeviceViewModel(ArmoryDevice armoryDevice)
        {
            // Make sure you have the latest configured armory device
            ArmoryDeviceIdentity armoryDeviceIdentity = new ArmoryDeviceIdentity(armoryDevice);
            // A device whose identity matches one already shown is skipped, so repeated sync
            // events never duplicate a host.
            if (PairableHostArmoryDeviceViewModels.Any(x => armoryDeviceIdentity.IsMatch(x)))
            {
                return;
            }

            PairableHostArmoryDeviceViewModel pairableHostArmoryDeviceViewModel = new PairableHostArmoryDeviceViewModel(armoryDevice, SelectPairableHostArmoryDeviceCommand);

            PairableHostArmoryDeviceViewModels.Add(pairableHostArmoryDeviceViewModel);
            _baseShootingGalleryOptionViewModels[pairableHostArmoryDeviceViewModel.Id] = pairableHostArmoryDeviceViewModel;
        }

        private void AddShootingGalleryClientViewModel(ArmoryDevice armoryDevice)
        {
            // Clients are kept unique by MAC address rather than by Id.
            if (ShootingGalleryClientViewModels.Any(x => x.MacAddress.Equals(armoryDevice.MacAddress)))
            {
                return;
            }

            ShootingGalleryClientViewModel shootingGalleryClientViewModel = new ShootingGalleryClientViewModel(armoryDevice, SelectShootingGalleryClientCommand, RemovePairableHostArmoryDeviceCommand, PingCommand);

            ShootingGalleryClientViewModels.Add(shootingGalleryClientViewModel);
            _baseShootingGalleryOptionViewModels[shootingGalleryClientViewModel.Id] = shootingGalleryClientViewModel;
        }

        /// <summary>
        /// Returns true only when a new device was added; an existing entry just has its type and
        /// name updated in place.
        /// </summary>
        private Boolean InsertOrUpdate(ArmoryDevice armoryDevice)
        {
            // Verify whether you need to update or insert a new one
            if (_baseShootingGalleryOptionViewModels.TryGetValue(armoryDevice.Id, out BaseShootingGalleryOptionViewModel baseShootingGalleryOptionViewModel))
            {
                // Update the view model
                baseShootingGalleryOptionViewModel.DeviceType = armoryDevice.DeviceType;
                baseShootingGalleryOptionViewModel.DeviceName = armoryDevice.DeviceName;
                return false;
            }

            // Add the device
            Add(armoryDevice);
            return true;
        }

        private void OnArmorySynchronizeOccurredEventArgs(ArmorySynchronizeOccurredEventArgs obj)
        {
            // Sync events may arrive off the UI thread, and the bound collections must change on
            // the UI thread.
            UiThread.Invoke(() =>
                            {
                                // Add or update the configured armory devices
                                Boolean shouldRefreshTable = obj.DevicesToAddOrUpdate.Where(x => _deviceTypes.Contains(x.DeviceType)).Any(InsertOrUpdate);

                                // Remove required armory devices
                                obj.DevicesToDelete.Where(x => _baseShootingGalleryOptionViewModels.ContainsKey(x)).ForEach(Remove);

                                // Deletions alone do not re-sort, because removing items keeps the
                                // current order.
                                if (!shouldRefreshTable)
                                {
                                    return;
                                }

                                // Reorder the list alphabetically after any change has occurred
                                ShootingGalleryClientViewModels = new ObservableCollection<ShootingGalleryClientViewModel>(ShootingGalleryClientViewModels.OrderBy(x => x.DeviceName));
                                PairableHostArmoryDeviceViewModels = new ObservableCollection<PairableHostArmoryDeviceViewModel>(PairableHostArmoryDeviceViewModels.OrderBy(x => x.DeviceName));
                            });
        }

        private void OnUdpMessageFromClientMachineEventArgs(UdpMessageFromClientMachineEventArgs obj)
        {
            // Heartbeats from unknown MAC addresses are ignored.
            ShootingGalleryClientViewModels.FirstOrDefault(x => x.MacAddressMatches(obj))?.UpdateLastHeartbeat(obj.UdpMessage);
        }

        private void PingDevice(Object obj)
        {
            // The command parameter must be a client view model; anything else throws.
            if (!(obj is ShootingGalleryClientViewModel))
            {
                throw new ArgumentException();
            }

            UdpPayload udpPayload = new UdpPayload.Builder().Ping(((ShootingGalleryClientViewModel)obj).MacAddress, "(255,255,255)").Build();
            _shootingGalleryService.Send(udpPayload);
        }

        private void Remove(Guid id)
        {
            // The id must be in the map (the caller filters on ContainsKey), or the indexer
            // throws.
            BaseShootingGalleryOptionViewModel baseShootingGalleryOptionViewModel = _baseShootingGalleryOptionViewModels[id];
            // The type is read from the view model, which InsertOrUpdate may have changed since
            // the device was added.
            if (DeviceType.ShootingGalleryClient.Equals(baseShootingGalleryOptionViewModel.DeviceType))
            {
                Remove(baseShootingGalleryOptionViewModel as ShootingGalleryClientViewModel);
            }
            else
            {
                Remove(baseShootingGalleryOptionViewModel as PairableHostArmoryDeviceViewModel);
            }

            if (!_baseShootingGalleryOptionViewModels.Remove(id))
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// The client is unpaired before the host leaves the list, so no client keeps a link to a
        /// removed host.
        /// </summary>
        private void Remove(PairableHostArmoryDeviceViewModel pairableHostArmoryDeviceViewModel)
        {
            if (pairableHostArmoryDeviceViewModel == null)
            {
                throw new ArgumentException();
            }

            // Verify whether the device is currently paired
            if (pairableHostArmoryDeviceViewModel.IsAssigned)
            {
                // Remove it from the paired device
                ShootingGalleryClientViewModels.First(x => pairableHostArmoryDeviceViewModel.Equals(x.PairableHostArmoryDeviceViewModel)).UnassignPairableHostArmoryDevice();
            }

            // Remove the original view model
            if (!PairableHostArmoryDeviceViewModels.Remove(pairableHostArmoryDeviceViewModel))
            {
                throw new ArgumentException();
            }
        }

        private void Remove(ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            if (shootingGalleryClientViewModel == null)
            {
                throw new ArgumentException();
            }

            // Remove it from the paired device
            shootingGalleryClientViewModel.UnassignPairableHostArmoryDevice();

            if (!ShootingGalleryClientViewModels.Remove(shootingGalleryClientViewModel))
            {
                throw new ArgumentException();
            }
        }

        private void RemovePairableHostArmoryDevice(Object obj)
        {
            _shootingGallerySubPageState.RemovePairableHostArmoryDevice(this, obj as ShootingGalleryClientViewModel);
        }

        private void SelectPairableHostArmoryDevice(Object obj)
        {
            _shootingGallerySubPageState.SelectPairableHostArmoryDevice(this, obj as PairableHostArmoryDeviceViewModel);
        }

        private void SelectShootingGalleryClient(Object obj)
        {
            _shootingGallerySubPageState.SelectShootingGalleryClient(this, obj as ShootingGalleryClientViewModel);
        }

        private void StartMonitor(Object state)
        {
            // WaitOne returns false on timeout, so the loop checks heartbeats every interval and
            // quits as soon as the event is set.
            while (!_manualResetEvent.WaitOne(MonitorWaitTime))
            {
                // This runs on a thread pool thread and walks the UI-bound collection without a
                // lock.
                ShootingGalleryClientViewModels.ForEach(x => { x.VerifyHeartIsStillBeating(); });
            }
        }

        #endregion
    }
}
