/*
 * Keeps the pool of shooting gallery devices not yet assigned, grouped by device group, and
 * answers drag-and-swap requests that send devices back into that pool. The client, equipment and
 * device lists are not stored: each read flattens the current groups again, so they always match
 * the groups' contents. SwapCommand looks at the type of the object a swap started from and routes
 * it to one handler. The handlers never add devices to a group directly; they call the shared
 * setup page view model to add each device back to the unassigned pool, take it out of other lists
 * or pairs, and drop pairs left empty. AddGroupIfNotFound keeps the group list in step with
 * incoming groups by updating a group with a matching Id or adding a new one.
 */
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using PelbeNo.Common.Extensions;
using PelbeNo.IO.Ports.IP;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    public class UnassignedShootingGalleryDevicesViewModel : BaseViewModel<UnassignedShootingGalleryDevicesViewModel>, ISwapTagObject
    {
        /// <summary>
        /// Shared page view model that owns the selected and paired lists; every move back to
        /// unassigned goes through it.
        /// </summary>
        private readonly ShootingGallerySetupPageViewModel _shootingGallerySetupPageViewModel;
        public UnassignedShootingGalleryDevicesViewModel(ShootingGallerySetupPageViewModel shootingGallerySetupPageViewModel, IEnumerable<ShootingGalleryDeviceGroupViewModel> shootingGalleryDeviceGroupViewModels)
        {
            _shootingGallerySetupPageViewModel = shootingGallerySetupPageViewModel;
            // The input groups are copied into an observable collection, so later Add calls on it
            // notify bound views.
            ShootingGalleryDeviceGroupViewModels = new ObservableCollection<ShootingGalleryDeviceGroupViewModel>(shootingGalleryDeviceGroupViewModels);
            SwapCommand = new RelayCommand(SwapWith, CanSwapWith);
        }
        
        public ObservableCollection<ShootingGalleryDeviceGroupViewModel> ShootingGalleryDeviceGroupViewModels
        {
            get
            {
                return GetValue(c => c.ShootingGalleryDeviceGroupViewModels);
            }
            set
            {
                SetValue(c => c.ShootingGalleryDeviceGroupViewModels, value);
            }
        }
        /// <summary>
        /// Rebuilt from the groups on every read, so each lookup built on it is a linear scan over
        /// all devices.
        /// </summary>
        public IEnumerable<ShootingGalleryEquipmentViewModel> ShootingGalleryEquipmentViewModels
        {
            get
            {
                return ShootingGalleryDevices.OfType<ShootingGalleryEquipmentViewModel>();
            }
        }
        public ICommand SwapCommand { get; private set; }
        public IEnumerable<ShootingGalleryClientViewModel> ShootingGalleryClientViewModels
        {
            get
            {
                return ShootingGalleryDevices.OfType<ShootingGalleryClientViewModel>();
            }
        }
        /// <summary>
        /// Counts groups, not devices: after Clear empties every group this still returns true as
        /// long as a group exists.
        /// </summary>
        public bool HasDevices
        {
            get
            {
                return ShootingGalleryDeviceGroupViewModels.Any();
            }
        }
        public IEnumerable<IShootingGalleryDevice> ShootingGalleryDevices
        {
            get
            {
                return ShootingGalleryDeviceGroupViewModels.SelectMany(x => x.ShootingGalleryDevices);
            }
        }
        public FindDeviceStatus FindDeviceStatus
        {
            get
            {
                return GetValue(c => c.FindDeviceStatus);
            }
            set
            {
                SetValue(c => c.FindDeviceStatus, value);
            }
        }
        
        /// <summary>
        /// Lists the target kinds a device may be dropped onto; any other target is refused.
        /// </summary>
        public bool CanSwap(ISwapTagObject swapWith)
        {
            return swapWith is SelectedShootingGalleryClientsViewModel
                || swapWith is SelectedShootingGalleryEquipmentViewModel
                || swapWith is ShootingGalleryEquipmentViewModel
                || swapWith is ShootingGalleryClientViewModel;
        }
        /// <summary>
        /// Always true, so a swap sequence is never stopped from this side.
        /// </summary>
        public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
        {
            return true;
        }

        public ShootingGalleryEquipmentViewModel FindFindShootingGalleryEquipmentViewModel(Guid id)
        {
            return ShootingGalleryEquipmentViewModels.FirstOrDefault(x => x.Id.Equals(id));
        }

        public ShootingGalleryClientViewModel FindShootingGalleryClientViewModel(Guid id)
        {
            return ShootingGalleryClientViewModels.FirstOrDefault(x => x.Id.Equals(id));
        }
        /// <summary>
        /// Any stops at the first group whose Remove returns true, so at most one group loses the
        /// device per call; false when no group held it or there are no groups.
        /// </summary>
        public bool Remove(IShootingGalleryDevice shootingGalleryDevice)
        {
            return ShootingGalleryDeviceGroupViewModels.Any(x=>x.Remove(shootingGalleryDevice));
        }
        public bool Remove(Guid id)
        {
            return ShootingGalleryDeviceGroupViewModels.Any(x => x.Remove(id));
        }

        /// <summary>
        /// Matches the client by MAC address with an exact, case-sensitive string compare; returns
        /// false and changes nothing when no unassigned client matches.
        /// </summary>
        public bool UpdateIpAddress(ShootingGalleryClientResponse obj)
        {
            var sgc=FindByMacAddress(obj.MacAddress);
            if (sgc == null)
            {
                return false;
            }

            sgc.IpAddress = obj.IpAddress;
            return true;
        }
       
        /// <summary>
        /// The command is always enabled; a parameter that is not SwapTagParameters, or an
        /// unhandled origin, is dropped inside SwapWith.
        /// </summary>
        private bool CanSwapWith(object arg)
        {
            return true;
        }
        public ShootingGalleryDeviceGroupViewModel Find(Guid id)
        {
            return ShootingGalleryDeviceGroupViewModels.FirstOrDefault(x => x.Id.Equals(id));
        }
        private ShootingGalleryClientViewModel FindByMacAddress(string macAddress)
        {
            return ShootingGalleryClientViewModels.FirstOrDefault(x => x.MacAddress.Equals(macAddress));
        }

        /// <summary>
        /// Each branch returns after handling, so only the first matching origin type runs.
        /// </summary>
        private void SwapWith(object obj)
        {
            var swapTagParameters = obj as SwapTagParameters;
            if (swapTagParameters == null)
            {
                return;
            }
            if (swapTagParameters.OriginationObject is SelectedShootingGalleryClientsViewModel)
            {
                SwapFromSelectedShootingGalleryClientsViewModel(swapTagParameters.OriginationObject as 
                    SelectedShootingGalleryClientsViewModel);
                return;
            }
            // A whole pair dragged here is broken up: its client and equipment both come back to
            // the pool.
            if (swapTagParameters.OriginationObject is PairedShootingGalleryEquipmentViewModel)
            {
                RemoveDevicesFromPair(swapTagParameters.OriginationObject as PairedShootingGalleryEquipmentViewModel);
                return;
            }
            if (swapTagParameters.OriginationObject is ShootingGalleryClientViewModel)
            {
                SwapFromShootingGalleryClientViewModel(swapTagParameters.OriginationObject as
                    ShootingGalleryClientViewModel);
                return;
            }
            if (swapTagParameters.OriginationObject is ShootingGalleryEquipmentViewModel)
            {
                SwapFromShootingGalleryEquipmentViewModel(swapTagParameters.OriginationObject as
                    ShootingGalleryEquipmentViewModel);
                return;
            }
            if (swapTagParameters.OriginationObject is SelectedShootingGalleryEquipmentViewModel)
            {
                SwapFromSelectedShootingGalleryEquipmentViewModel(swapTagParameters.OriginationObject as
                    SelectedShootingGalleryEquipmentViewModel);
            }
        }
        /// <summary>
        /// Every equipment item in the selected holder is handed back to the pool first; the holder
        /// is cleared only after the loop has finished.
        /// </summary>
        private void SwapFromSelectedShootingGalleryEquipmentViewModel(SelectedShootingGalleryEquipmentViewModel selectedShootingGalleryEquipmentViewModel)
        {
            selectedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModels.ForEach(AddToAvailableShootingGalleryEquipment);
            selectedShootingGalleryEquipmentViewModel.Clear();
        }
        
        private void AddToAvailableShootingGalleryEquipment(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            _shootingGallerySetupPageViewModel.AddShootingGalleryDeviceToUnassigned(shootingGalleryEquipmentViewModel);
        }

        /// <summary>
        /// Three steps are needed because equipment may sit in the selected list and in a pair at
        /// once: add it to the pool, remove it from the selected list, then detach it from any
        /// pair. The pair returned through x is only used when something was removed, and it is
        /// dropped only if now empty.
        /// </summary>
        private void SwapFromShootingGalleryEquipmentViewModel(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            AddToAvailableShootingGalleryEquipment(shootingGalleryEquipmentViewModel);
            _shootingGallerySetupPageViewModel.RemoveFromSelectedShootingGalleryEquipmentViewModel(shootingGalleryEquipmentViewModel);
            PairedShootingGalleryEquipmentViewModel x;
            var itemsRemoved=_shootingGallerySetupPageViewModel.RemoveFromPairedDevices(shootingGalleryEquipmentViewModel,out x);
            if (itemsRemoved)
            {
                RemovePairedShootingGalleryEquipmentViewModelIfIsEmpty(x);
            }
        }
        private void AddToAvailableShootingGalleryClients(ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            _shootingGallerySetupPageViewModel.AddShootingGalleryDeviceToUnassigned(shootingGalleryClientViewModel);
        }
        /// <summary>
        /// Unlike equipment, a client is only detached from pairs; it is not removed from the
        /// selected equipment list.
        /// </summary>
        private void SwapFromShootingGalleryClientViewModel(ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            AddToAvailableShootingGalleryClients(shootingGalleryClientViewModel);
            PairedShootingGalleryEquipmentViewModel x;
            var itemsRemoved = _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(shootingGalleryClientViewModel, out x);
            if (itemsRemoved)
            {
                RemovePairedShootingGalleryEquipmentViewModelIfIsEmpty(x);
            }
        }
        private void RemovePairedShootingGalleryEquipmentViewModelIfIsEmpty(PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel)
        {
            _shootingGallerySetupPageViewModel.RemoveFromPairedDevicesIfEmpty(pairedShootingGalleryEquipmentViewModel);
        }
        /// <summary>
        /// Whichever side is present goes back to the pool; the pair is then cleared so the empty
        /// check that follows removes it.
        /// </summary>
        private void RemoveDevicesFromPair(PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel)
        {
            if (pairedShootingGalleryEquipmentViewModel.HasShootingGalleryClient)
            {
                AddToAvailableShootingGalleryClients(pairedShootingGalleryEquipmentViewModel.ShootingGalleryClientViewModel);
            }
            if (pairedShootingGalleryEquipmentViewModel.HasShootingGalleryEquipment)
            {
                AddToAvailableShootingGalleryEquipment(pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel);
            }
            pairedShootingGalleryEquipmentViewModel.Clear();
            RemovePairedShootingGalleryEquipmentViewModelIfIsEmpty(pairedShootingGalleryEquipmentViewModel);
        }

        private void SwapFromSelectedShootingGalleryClientsViewModel(SelectedShootingGalleryClientsViewModel selectedShootingGalleryClientsViewModel)
        {

            // ToArray takes a snapshot first, so the loop still works if removing an emptied pair
            // changes the live pair collection.
            selectedShootingGalleryClientsViewModel.PairedShootingGalleryEquipmentViewModels.ToArray().ForEach(RemoveDevicesFromPair);
            selectedShootingGalleryClientsViewModel.Clear();
        }
       
        /// <summary>
        /// Empties each group's devices but keeps the groups themselves.
        /// </summary>
        public void Clear()
        {
            ShootingGalleryDeviceGroupViewModels.ForEach(x => x.Clear());
        }
        public void ClearShootingGalleryEquipment()
        {
            ShootingGalleryDeviceGroupViewModels.ForEach(x => x.ClearShootingGalleryEquipment());
        }
        public bool Contains(ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            return ShootingGalleryClientViewModels.Contains(shootingGalleryClientViewModel);
        }
        public bool Contains(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            return ShootingGalleryEquipmentViewModels.Contains(shootingGalleryEquipmentViewModel);
        }

        /// <summary>
        /// If no group has this Id the device is not added, and nothing signals that.
        /// </summary>
        public void Add(IArmoryDeviceGroup armoryDeviceGroup, IShootingGalleryDevice shootingGalleryDevice)
        {
            var findGroup = Find(armoryDeviceGroup.Id);
            findGroup?.Add(shootingGalleryDevice);
        }

        public void AddGroupsIfNotFound(IEnumerable<IArmoryDeviceGroup> groupsToAddOrUpdate)
        {
            // Runs the update-or-add step once for each incoming group.
            groupsToAddOrUpdate.ForEach(x=>AddGroupIfNotFound(x));
        }

        /// <summary>
        /// Update-or-create keyed on Id: a known group is refreshed in place and returned;
        /// otherwise a new view model is built from the group, added, and returned.
        /// </summary>
        public ShootingGalleryDeviceGroupViewModel AddGroupIfNotFound(IArmoryDeviceGroup armoryDeviceGroup)
        {
            var findGroup = Find(armoryDeviceGroup.Id);
            if (findGroup != null)
            {
                findGroup.UpdateGroup(armoryDeviceGroup);
                return findGroup;
            }
            var groupViewModel=new ShootingGalleryDeviceGroupViewModel(armoryDeviceGroup);
            ShootingGalleryDeviceGroupViewModels.Add(groupViewModel);
            return groupViewModel;
        }
    }
}
