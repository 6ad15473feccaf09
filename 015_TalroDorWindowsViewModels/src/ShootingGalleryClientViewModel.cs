/*
 * View model for one shooting gallery client on the setup page. It exposes the client's name, IP
 * address and MAC address, and moves the client between the unassigned list, paired equipment and
 * other clients when a swap is dropped on it. Setting Name publishes an
 * ArmoryDeviceChangedEventArgs through the event hub, but only while _shouldPublish is true;
 * refreshes that come from outside clear that flag first. A subscribed synchronize handler either
 * refreshes the wrapped device or removes the client from its pair. Each swap runs through the
 * setup page's RemoveFromUnassigned, RemoveFromPairedDevices and
 * AddShootingGalleryDeviceToUnassigned, whose bool results decide which branch runs.
 */
namespace TalroDor.Windows.ViewModels
{
    #region Using Directives

    using EventArguments;

    using Interfaces;

    using System;
    using System.Linq;
    using System.Windows.Input;

    using PelbeNo.Common.Extensions;
    using PelbeNo.Windows.Commands;
    using PelbeNo.Windows.Controls;
    using PelbeNo.Windows.ViewModels;

    using PelbeNo.Common;
    using IP = PelbeNo.IO.Ports.IP;
    using TalroDor.Common.Interfaces;

    #endregion

    /// <summary>
    /// Bindable properties are stored through GetValue/SetValue, while Id and MacAddress are read
    /// live from _armoryDevice.
    /// </summary>
    public class ShootingGalleryClientViewModel
        :
        BaseViewModel<ShootingGalleryClientViewModel>,
        ISwapTagObject,
        IArmoryDeviceStatusIndicatorModel,
        IShootingGalleryDevice
    {
        #region Fields

        private readonly IEventHub _eventHub;
        private readonly ShootingGalleryDeviceGroupViewModel _shootingGalleryDeviceGroupViewModel;
        private readonly IP.IShootingGalleryService _shootingGalleryService;
        private readonly ShootingGallerySetupPageViewModel _shootingGallerySetupPageViewModel;

        /// <summary>
        /// Replaced by UpdateDevice, Update and the synchronize handler, so Id and MacAddress
        /// always reflect the most recently supplied device.
        /// </summary>
        private IArmoryDevice _armoryDevice;
        /// <summary>
        /// Gate read by PublishArmoryDeviceChangedEvent; while false, Name changes update the
        /// binding but raise no hub event.
        /// </summary>
        private bool _shouldPublish;
        #endregion

        // Ctor
        public ShootingGalleryClientViewModel(IArmoryDevice armoryDevice, ShootingGallerySetupPageViewModel shootingGallerySetupPageViewModel, IP.IShootingGalleryService shootingGalleryService, IEventHub eventHub, ShootingGalleryDeviceGroupViewModel shootingGalleryDeviceGroupViewModel)
        {
            _armoryDevice = armoryDevice;
            _shootingGallerySetupPageViewModel = shootingGallerySetupPageViewModel;
            _shootingGalleryService = shootingGalleryService;
            _eventHub = eventHub;
            _shootingGalleryDeviceGroupViewModel = shootingGalleryDeviceGroupViewModel;

            // _shouldPublish still has its default false here, so the initial name does not
            // publish a change event.
            Name = _armoryDevice.DeviceName;

            SwapCommand = new RelayCommand(Swap, _CanSwap);
            PingCommand = new RelayCommand(PingDevice, CanPingDevice);
            EditNameCommand = new RelayCommand(EditName, CanEditName);
            DoneEditNameCommand = new RelayCommand(DoneEditName, CanDoneEditName);

            // The handler matches incoming devices against this client's Id, so any synchronize
            // event may refresh or remove this client.
            _eventHub.Subscribe<TalroDor.Data.SQL.EventArguments.ArmorySynchronizeOccurredEventArgs>(OnArmorySynchronizeOccurredEventArgs);

            // Enabled only after the initial Name is set, so construction itself never publishes.
            _shouldPublish = true;
        }

        #region Properties

        #region Commands
        public ICommand DoneEditNameCommand { get; private set; }
        public ICommand EditNameCommand { get; private set; }
        public ICommand PingCommand { get; private set; }
        public ICommand SwapCommand { get; private set; }
        #endregion

        #region Interfaces

        #region IArmoryDeviceStatusIndicatorModel
        /// <summary>
        /// A null or empty value disables PingCommand through CanPingDevice.
        /// </summary>
        public string IpAddress
        {
            get { return GetValue(() => IpAddress); }
            set { SetValue(() => IpAddress, value); }
        }

        public bool IsEditingName
        {
            get { return GetValue(() => IsEditingName); }
            set { SetValue(() => IsEditingName, value); }
        }

        public string MacAddress => _armoryDevice.MacAddress;
        #endregion

        #region IDeviceViewModel
        public PelbeNo.Common.Enums.DeviceType DeviceType => PelbeNo.Common.Enums.DeviceType.ShootingGalleryClient;

        public string DeviceTypeName => DeviceType.ToName();

        public Guid Id => _armoryDevice.Id;

        public string Name
        {
            get { return GetValue(() => Name); }
            set
            {
                // Publishing follows every assignment, so a name typed in the UI is announced to
                // other hub listeners unless _shouldPublish is false.
                SetValue(() => Name, value);

                PublishArmoryDeviceChangedEvent();
            }
        }

        #endregion

        #region ISwapTagObject
        public bool CanEditDeviceName => true;

        public bool ArmoryDeviceGroupIdEquals(Guid armoryDeviceGroupId)
        {
            // Group membership is decided by the owning group view model's Id, not by data stored
            // on the device.
            return _shootingGalleryDeviceGroupViewModel.Id.Equals(armoryDeviceGroupId);
        }

        public void UpdateDevice(IArmoryDevice device)
        {
            _armoryDevice = device;

            // Suppressing publication keeps a refresh that came from outside from being echoed
            // back as a local change.
            _shouldPublish = false;

            Name = device.DeviceName;    //  Setter calls PublishArmoryDeviceChangedEvent()

            _shouldPublish = true;
        }
        #endregion

        #endregion

        #region IShootingGalleryDevice

        public Guid ArmoryDeviceGroupId => _shootingGalleryDeviceGroupViewModel.Id;

        /// <summary>
        /// A client is never the equipment side of a pair and carries no team colour, so both
        /// values are constants.
        /// </summary>
        public bool IsShootingGalleryEquipment => false;

        public short ShootingGalleryTeamColorId => 0;

        #endregion

        #endregion

        #region Methods

        #region ISwapTagObject
        /// <summary>
        /// Accepted targets: the selected-clients list, any paired equipment, the unassigned list
        /// only when this is not already in it, and another client unless both are unassigned. For
        /// example, if both clients are unassigned, every test fails and false is returned.
        /// </summary>
        public bool CanSwap(ISwapTagObject swapWith)
        {
            bool valueSet = swapWith is SelectedShootingGalleryClientsViewModel;

            if (!valueSet)
            {
                valueSet = swapWith is PairedShootingGalleryEquipmentViewModel;
            }

            if (!valueSet)
            {
                valueSet = swapWith is UnassignedShootingGalleryDevicesViewModel &&
                           !_shootingGallerySetupPageViewModel.UnassignedContains(this);
            }

            if (!valueSet)
            {
                valueSet = swapWith is ShootingGalleryClientViewModel &&
                           (!(_shootingGallerySetupPageViewModel.UnassignedContains(this)) ||
                            !(_shootingGallerySetupPageViewModel.UnassignedContains(swapWith as ShootingGalleryClientViewModel)));
            }

            return valueSet;
        }

        public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
        {
            // Always false, so every swap is a single move.
            return false;
        }

        #endregion

        #region IArmoryDeviceStatusIndicatorModel
        public bool CanPingDevice(object arg)
        {
            // Pinging needs an IP address; the service call gets exactly the bound IpAddress.
            return !String.IsNullOrEmpty(IpAddress);
        }

        public void PingDevice(object obj)
        {
            _shootingGalleryService.Ping(IpAddress);
        }
        #endregion

        #region IArmoryDevice
        /// <summary>
        /// Unlike UpdateDevice, this leaves _shouldPublish as it is, so the new name is normally
        /// published.
        /// </summary>
        public void Update(IArmoryDevice armoryDevice)
        {
            _armoryDevice = armoryDevice;
            Name = armoryDevice.DeviceName;    //  Setter calls PublishArmoryDeviceChangedEvent()
        }
        #endregion

        /// <summary>
        /// Each of these three command guards always returns true, so those commands are always
        /// enabled.
        /// </summary>
        private bool _CanSwap(object arg) => true;

        private bool CanDoneEditName(object arg) => true;

        private bool CanEditName(object arg) => true;

        /// <summary>
        /// Only removes this client from paired equipment. If it was not paired, the removal
        /// reports failure and nothing else happens.
        /// </summary>
        private void Delete()
        {
            PairedShootingGalleryEquipmentViewModel previousPairedShootingGalleryEquipmentViewModel;
            var successfulRemove = _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(this, out previousPairedShootingGalleryEquipmentViewModel);

            if (!successfulRemove)
                return;

            // Drops the equipment's pair once this client has left it, if the pair is now empty.
            _shootingGallerySetupPageViewModel.RemoveFromPairedDevicesIfEmpty(previousPairedShootingGalleryEquipmentViewModel);
        }

        private void DoneEditName(object obj)
        {
            IsEditingName = false;
        }

        private void EditName(object obj)
        {
            IsEditingName = true;
        }

        private bool FirstOrDefaultPredicate(IArmoryDevice arg)
        {
            // Matches devices by Id only; the name and other fields may differ.
            return Id.Equals(arg.Id);
        }

        private void OnArmorySynchronizeOccurredEventArgs(TalroDor.Data.SQL.EventArguments.ArmorySynchronizeOccurredEventArgs obj)
        {
            // The add-or-update list is checked first; the delete list is consulted only when this
            // Id is absent from it. For example, an Id in both lists is treated as an update.
            var firstOrDefault = obj.DevicesToAddOrUpdate.FirstOrDefault(FirstOrDefaultPredicate);

            if (firstOrDefault != null)
            {
                // Publication is suppressed so a synchronized name is not re-announced as a local
                // edit.
                _shouldPublish = false;

                _armoryDevice = firstOrDefault;
                Name = _armoryDevice.DeviceName;

                _shouldPublish = true;
            }
            else
            {
                var containsId = obj.DevicesToDelete.Contains(Id);

                if (containsId)
                {
                    Delete();
                }
            }
        }

        private void PublishArmoryDeviceChangedEvent()
        {
            if (!_shouldPublish)
                return;

            // The event carries this view model as sender together with the current Id and Name.
            var armoryDeviceChangedEventArgs = new ArmoryDeviceChangedEventArgs
                .Builder(this)
                .SetId(Id)
                .SetName(Name)
                .Build();

            _eventHub.Publish(armoryDeviceChangedEventArgs);
        }

        private void Swap(object obj)
        {
            // Anything that is not SwapTagParameters, null included, is ignored.
            var swapTagParameters = obj as SwapTagParameters;

            if (swapTagParameters == null)
                return;

            // Dispatch depends on the runtime type of the origination object; only one branch
            // runs, in this order.
            if (swapTagParameters.OriginationObject is UnassignedShootingGalleryDevicesViewModel)
            {
                SwapWithUnassignedShootingGalleryDevicesViewModel();
            }
            else if (swapTagParameters.OriginationObject is SelectedShootingGalleryClientsViewModel)
            {
                SwapWithSelectedShootingGalleryClientsViewModel(swapTagParameters.OriginationObject as SelectedShootingGalleryClientsViewModel);
            }
            else if (swapTagParameters.OriginationObject is PairedShootingGalleryEquipmentViewModel)
            {
                SwapWithPairedShootingGalleryEquipmentViewModel(swapTagParameters.OriginationObject as PairedShootingGalleryEquipmentViewModel);
            }
            else if (swapTagParameters.OriginationObject is ShootingGalleryClientViewModel)
            {
                SwapWithShootingGalleryClientViewModel(swapTagParameters.OriginationObject as ShootingGalleryClientViewModel);
            }
        }

        /// <summary>
        /// Handles three cases. If the target client is unassigned, it takes this client's
        /// equipment and this client becomes unassigned. If this client is unassigned, the reverse
        /// happens. If both are paired, they exchange equipment.
        /// </summary>
        private void SwapWithShootingGalleryClientViewModel(ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            bool success;
            PairedShootingGalleryEquipmentViewModel previousPairedShootingGalleryEquipmentViewModel;


            //  Try to remove the target Client from the Unassigned Collection.
            success = _shootingGallerySetupPageViewModel.RemoveFromUnassigned(shootingGalleryClientViewModel);

            //  Was Client removed from Unassigned Collection?
            if (success)
            {
                //  Remove this from the Equipment it is paired with.
                success = _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(this, out previousPairedShootingGalleryEquipmentViewModel);

                if (success)
                {
                    //  Add removed Unassigned Client to Previously Paired Equipment.
                    previousPairedShootingGalleryEquipmentViewModel.ShootingGalleryClientViewModel = shootingGalleryClientViewModel;


                    //  Remove Client from Equipment (this) and place in the Unassigned Collection.
                    _shootingGallerySetupPageViewModel.AddShootingGalleryDeviceToUnassigned(this, null);
                }

                // Returns whether or not this client's pair was found, so the later branches never
                // run once the target has left the unassigned list.
                return;
            }


            //  The target Client was not removed from the Unassigned Collection.
            success = _shootingGallerySetupPageViewModel.RemoveFromUnassigned(this);


            //  Was this removed from the Unassigned Collection?
            if (success)
            {
                //  Remove the target Client from the Equipment it is paired with.
                success = _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(shootingGalleryClientViewModel, out previousPairedShootingGalleryEquipmentViewModel);

                // Only when the target really was paired does this client take its place;
                // otherwise this client has already left the unassigned list with nothing
                // assigned.
                if (success)
                {
                    //  Add this to the Previously Paired Equipment.
                    previousPairedShootingGalleryEquipmentViewModel.ShootingGalleryClientViewModel = this;


                    //  Remove Client from Equipment and place in the Unassigned Collection.
                    _shootingGallerySetupPageViewModel.AddShootingGalleryDeviceToUnassigned(shootingGalleryClientViewModel, null);
                }

                return;
            }


            //  At this point, this and 'shootingGalleryClientViewModel' are assigned
            //    to Shooting Gallery Pairs.  They now have to be swapped.
            success = _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(this, out previousPairedShootingGalleryEquipmentViewModel);

            if (success)
            {
                PairedShootingGalleryEquipmentViewModel targetPairedShootingGalleryEquipmentViewModel;


                //  Remove Target Shooting Gallery Client from its Paired Shooting Gallery Device
                success = _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(shootingGalleryClientViewModel, out targetPairedShootingGalleryEquipmentViewModel);

                // If the target's pair is not found, no reassignment is made.
                if (!success)
                    return;

                // Each client takes the equipment the other one left.
                targetPairedShootingGalleryEquipmentViewModel.ShootingGalleryClientViewModel = this;
                previousPairedShootingGalleryEquipmentViewModel.ShootingGalleryClientViewModel = shootingGalleryClientViewModel;
            }
        }

        private void SwapWithPairedShootingGalleryEquipmentViewModel(PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel)
        {
            // Dropping onto the equipment this client already occupies changes nothing.
            if (pairedShootingGalleryEquipmentViewModel.Contains(this))
            {
                return;
            }


            //  Stop if this was removed from the Unassigned Collection.
            var success = _shootingGallerySetupPageViewModel.RemoveFromUnassigned(this);

            // An unassigned client ends the method here, after being removed from the unassigned
            // list.
            if (success)
            {
                return;
            }


            PairedShootingGalleryEquipmentViewModel firstPairedShootingGalleryEquipmentViewModel;
            // Captures this client's current pair so it can receive the target's client or be
            // removed.
            success = _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(this, out firstPairedShootingGalleryEquipmentViewModel);

            if (!success)
                return;


            // If the target already has a client, that client moves into this client's former
            // pair, which makes an exchange. Otherwise this client's former pair is now empty and
            // may be removed.
            if (pairedShootingGalleryEquipmentViewModel.HasShootingGalleryClient)
            {
                firstPairedShootingGalleryEquipmentViewModel.ShootingGalleryClientViewModel = pairedShootingGalleryEquipmentViewModel.ShootingGalleryClientViewModel;
            }
            else
            {
                _shootingGallerySetupPageViewModel.RemoveFromPairedDevicesIfEmpty(firstPairedShootingGalleryEquipmentViewModel);
            }


            // This client ends up on the target equipment in both branches.
            pairedShootingGalleryEquipmentViewModel.ShootingGalleryClientViewModel = this;
        }

        private void SwapWithSelectedShootingGalleryClientsViewModel(SelectedShootingGalleryClientsViewModel selectedShootingGalleryClientsViewModel)
        {
            //  Remove this client from the Unassigned Collection.
            var success = _shootingGallerySetupPageViewModel.RemoveFromUnassigned(this);


            // Only a client that was in the unassigned list is added to a pair; a client that is
            // already paired is left unchanged.
            if (success)
            {
                //  Add the client to the first open Pair or a new Pair.
                selectedShootingGalleryClientsViewModel.AddClientToFirstOpenPairOrNewPair(this);
            }
        }

        private void SwapWithUnassignedShootingGalleryDevicesViewModel()
        {
            PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel;
            var removeSuccess = _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(this, out pairedShootingGalleryEquipmentViewModel);

            // The emptied pair is cleaned up only when this client was actually paired.
            if (removeSuccess)
            {
                _shootingGallerySetupPageViewModel.RemoveFromPairedDevicesIfEmpty(pairedShootingGalleryEquipmentViewModel);
            }

            //  This is now unassigned, add it to the Unassigned collection
            _shootingGallerySetupPageViewModel.AddShootingGalleryDeviceToUnassigned(this, null);
        }

        #endregion
    }
}
