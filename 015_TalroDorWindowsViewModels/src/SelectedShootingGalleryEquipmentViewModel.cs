/*
 * Keeps the equipment view models chosen as shooting gallery equipment and pulls equipment into
 * that list when SwapCommand runs with SwapTagParameters. Add and Clear keep each item's
 * IsShootingGalleryEquipment flag in step with membership. Swap picks a handler by the origin
 * object's type: an unassigned pool or a device group is emptied wholesale into this list. A
 * single equipment item is added, then taken out of the page view model's unassigned list or,
 * failing that, out of its paired devices. CanSwap and ShouldContinueSwapping tell the swap
 * mechanism which objects this target accepts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.ViewModels;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels
{
    public class SelectedShootingGalleryEquipmentViewModel : BaseViewModel<SelectedShootingGalleryEquipmentViewModel>, ISwapTagObject
    {
        /// <summary>
        /// Page view model used only by the single-item swap, to take the moved item out of its
        /// other lists.
        /// </summary>
        readonly ShootingGallerySetupPageViewModel _shootingGallerySetupPageViewModel;

        public SelectedShootingGalleryEquipmentViewModel(ShootingGallerySetupPageViewModel shootingGallerySetupPageViewModel, IEnumerable<ShootingGalleryEquipmentViewModel> shootingGalleryEquipmentViewModels)
        {
            _shootingGallerySetupPageViewModel = shootingGallerySetupPageViewModel;
            // Items passed here are copied in without having IsShootingGalleryEquipment set,
            // unlike items that later arrive through Add.
            ShootingGalleryEquipmentViewModels = new ObservableCollection<ShootingGalleryEquipmentViewModel>(shootingGalleryEquipmentViewModels);

            // _CanSwap returns true for every argument, so the command is always enabled;
            // per-object filtering is left to CanSwap(ISwapTagObject).
            SwapCommand = new RelayCommand(Swap, _CanSwap);
        }

        public ObservableCollection<ShootingGalleryEquipmentViewModel> ShootingGalleryEquipmentViewModels { get; private set; }

        public ICommand SwapCommand { get; private set; }

        /// <summary>
        /// Returns the same collection typed as IShootingGalleryDevice, not a copy.
        /// </summary>
        public IEnumerable<IShootingGalleryDevice> ShootingGalleryDevices
        {
            get { return ShootingGalleryEquipmentViewModels; }
        }

        /// <summary>
        /// Accepts unassigned pools, client lists and single equipment items; Swap below has
        /// branches only for unassigned pools, device groups and single equipment items.
        /// </summary>
        public bool CanSwap(ISwapTagObject swapWith)
        {
            return swapWith is UnassignedShootingGalleryDevicesViewModel ||
                   swapWith is SelectedShootingGalleryClientsViewModel ||
                   swapWith is ShootingGalleryEquipmentViewModel;
        }

        public bool ShouldContinueSwapping(ISwapTagObject swapTagObject)
        {
            return swapTagObject is ShootingGalleryDeviceGroupViewModel ||
                   swapTagObject is ShootingGalleryEquipmentViewModel;
        }

        public void Add(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            // The flag is set before the insert, so any handler reacting to the collection change
            // already sees the item marked.
            shootingGalleryEquipmentViewModel.IsShootingGalleryEquipment = true;

            ShootingGalleryEquipmentViewModels.Add(shootingGalleryEquipmentViewModel);
        }

        public void AddRange(IEnumerable<ShootingGalleryEquipmentViewModel> shootingGalleryEquipmentViewModels)
        {
            shootingGalleryEquipmentViewModels.ForEach(Add);
        }

        public void Clear()
        {
            // Flags must be reset before clearing, because afterwards the items are no longer
            // reachable from here.
            ShootingGalleryEquipmentViewModels.ForEach(x => x.IsShootingGalleryEquipment = false);

            ShootingGalleryEquipmentViewModels.Clear();
        }

        public bool HasEquipment()
        {
            return ShootingGalleryEquipmentViewModels.Any();
        }

        public bool Remove(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            // The flag is reset even when the item is not in the collection; the result is false
            // for null or for an item not found.
            if (shootingGalleryEquipmentViewModel != null)
                shootingGalleryEquipmentViewModel.IsShootingGalleryEquipment = false;

            return shootingGalleryEquipmentViewModel != null && ShootingGalleryEquipmentViewModels.Remove(shootingGalleryEquipmentViewModel);
        }

        public bool Remove(Guid id)
        {
            // Find yields null for an unknown id, so this overload then returns false.
            var found = Find(id);
            return Remove(found);
        }

        bool _CanSwap(object arg)
        {
            return true;
        }

        public ShootingGalleryEquipmentViewModel Find(Guid id)
        {
            // If two items share an Id, only the first is found.
            return ShootingGalleryEquipmentViewModels.FirstOrDefault(x => x.Id == id);
        }

        void Swap(object obj)
        {
            // Any argument that is not SwapTagParameters is ignored.
            var swapTagParameters = obj as SwapTagParameters;

            if (swapTagParameters == null)
                return;

            if (swapTagParameters.OriginationObject is UnassignedShootingGalleryDevicesViewModel)
                SwapWithUnassignedShootingGalleryDevicesViewModel(swapTagParameters.OriginationObject as UnassignedShootingGalleryDevicesViewModel);
            else if (swapTagParameters.OriginationObject is ShootingGalleryDeviceGroupViewModel)
                SwapWithShootingGalleryDeviceGroupViewModel(swapTagParameters.OriginationObject as ShootingGalleryDeviceGroupViewModel);
            else if (swapTagParameters.OriginationObject is ShootingGalleryEquipmentViewModel)
                SwapWithShootingGalleryEquipmentViewModel(swapTagParameters.OriginationObject as ShootingGalleryEquipmentViewModel);
        }

        void SwapWithShootingGalleryEquipmentViewModel(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            // The item is added first; if the unassigned list held it, nothing else is done,
            // otherwise it is removed from a pair, and that pair is dropped once it is empty.
            Add(shootingGalleryEquipmentViewModel);

            if (_shootingGallerySetupPageViewModel.RemoveFromUnassigned(shootingGalleryEquipmentViewModel))
                return;

            PairedShootingGalleryEquipmentViewModel removedFrom;

            if (_shootingGallerySetupPageViewModel.RemoveFromPairedDevices(shootingGalleryEquipmentViewModel, out removedFrom))
                _shootingGallerySetupPageViewModel.RemoveFromPairedDevicesIfEmpty(removedFrom);
        }

        void SwapWithShootingGalleryDeviceGroupViewModel(ShootingGalleryDeviceGroupViewModel shootingGalleryDeviceGroupViewModel)
        {
            // The group's items are added before the group is cleared.
            AddRange(shootingGalleryDeviceGroupViewModel.ShootingGalleryEquipmentViewModels);

            shootingGalleryDeviceGroupViewModel.ClearShootingGalleryEquipment();
        }

        void SwapWithUnassignedShootingGalleryDevicesViewModel(UnassignedShootingGalleryDevicesViewModel unassignedShootingGalleryDevicesViewModel)
        {
            AddRange(unassignedShootingGalleryDevicesViewModel.ShootingGalleryEquipmentViewModels);

            unassignedShootingGalleryDevicesViewModel.ClearShootingGalleryEquipment();
        }
    }
}
