/*
 * Keeps the ordered list of client/equipment pairs chosen for a shooting gallery and fills it from
 * drag-style swap operations. The Swap command looks at the origination object of a
 * SwapTagParameters value and hands it to a matching routine. Each incoming client or equipment
 * item goes into the first pair lacking that kind of member, and a new pair is appended when none
 * is open. The setup page view model is shared with every new pair, and it also removes single
 * devices from the unassigned list before they are placed here. Most Remove overloads only clear
 * one slot and leave the pair in the collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Ports.IP;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// Acts both as a swap target (CanSwap, ShouldContinueSwapping) and as the owner of the pair
    /// collection that the rest of the setup page reads through the device properties.
    /// </summary>
    public class SelectedShootingGalleryClientsViewModel : BaseViewModel<SelectedShootingGalleryClientsViewModel>, ISwapTagObject
    {
        /// <summary>
        /// Passed into every pair made by MakePairedShootingGalleryEquipmentViewModel, and asked to
        /// release single devices from the unassigned list before they are paired here.
        /// </summary>
        private readonly ShootingGallerySetupPageViewModel _shootingGallerySetupPageViewModel;
        /// <summary>
        /// Copies the given pairs into a new observable collection. SwapCommand can always execute
        /// because _CanSwap returns true, so filtering of drops rests on CanSwap(ISwapTagObject).
        /// </summary>
        public SelectedShootingGalleryClientsViewModel(ShootingGallerySetupPageViewModel shootingGallerySetupPageViewModel, IEnumerable<PairedShootingGalleryEquipmentViewModel> pairedShootingGalleryEquipmentViewModels)
        {
            _shootingGallerySetupPageViewModel = shootingGallerySetupPageViewModel;
            PairedShootingGalleryEquipmentViewModels = new ObservableCollection<PairedShootingGalleryEquipmentViewModel>(pairedShootingGalleryEquipmentViewModels);
            SwapCommand = new RelayCommand(Swap, _CanSwap);
        }

        public ObservableCollection<PairedShootingGalleryEquipmentViewModel> PairedShootingGalleryEquipmentViewModels
        {
            get { return GetValue(c => c.PairedShootingGalleryEquipmentViewModels); }
            set { SetValue(c => c.PairedShootingGalleryEquipmentViewModels, value); }
        }

        /// <summary>
        /// Lazily filters out pairs without equipment, so each enumeration reflects the collection
        /// as it is at that moment.
        /// </summary>
        public IEnumerable<ShootingGalleryEquipmentViewModel> ShootingGalleryEquipmentViewModels
        {
            get
            {
                return PairedShootingGalleryEquipmentViewModels
                    .Where(pairedShootingGalleryEquipmentViewModel => pairedShootingGalleryEquipmentViewModel.HasShootingGalleryEquipment)
                    .Select(pairedShootingGalleryEquipmentViewModel => pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel);
            }
        }

        public ICommand SwapCommand { get; private set; }

        /// <summary>
        /// Yields the client and then the equipment of each pair, in pair order. For example, pairs
        /// [client A with equipment B, equipment C only] yield A, B, C, and a pair with neither
        /// member yields nothing.
        /// </summary>
        public IEnumerable<TalroDor.Common.Interfaces.IShootingGalleryDevice> ShootingGalleryDevices
        {
            get
            {
                foreach (var pairedShootingGalleryEquipmentViewModel in PairedShootingGalleryEquipmentViewModels)
                {
                    if (pairedShootingGalleryEquipmentViewModel.HasShootingGalleryClient)
                        yield return pairedShootingGalleryEquipmentViewModel.ShootingGalleryClientViewModel;
                    if (pairedShootingGalleryEquipmentViewModel.HasShootingGalleryEquipment)
                        yield return pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel;
                }
            }
        }
        /// <summary>
        /// Accepts the whole unassigned view model. It accepts a single client or equipment item
        /// only when no pair here already holds it, so dropping an already selected device is
        /// refused. Any other type returns false.
        /// </summary>
        public bool CanSwap(ISwapTagObject swapWith)
        {
            return swapWith is UnassignedShootingGalleryDevicesViewModel ||
                   swapWith is ShootingGalleryClientViewModel && PairedShootingGalleryEquipmentViewModels.Any(x => swapWith.Equals(x.ShootingGalleryClientViewModel)) == false ||
                   swapWith is ShootingGalleryEquipmentViewModel && PairedShootingGalleryEquipmentViewModels.Any(x => swapWith.Equals(x.ShootingGalleryEquipmentViewModel)) == false;
        }

        /// <summary>
        /// True after a single client or equipment item, or when there was no previous swap
        /// partner. It is false after the unassigned view model or any other type.
        /// </summary>
        public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
        {
            return lastSwapWith is ShootingGalleryClientViewModel || 
                   lastSwapWith is ShootingGalleryEquipmentViewModel ||
                   lastSwapWith == null;
        }

        public void Add(PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel)
        {
            PairedShootingGalleryEquipmentViewModels.Add(pairedShootingGalleryEquipmentViewModel);
        }

        /// <summary>
        /// Skips pairs with no equipment so Equals is never called on an empty slot. Returns null
        /// when nothing matches.
        /// </summary>
        public PairedShootingGalleryEquipmentViewModel Find(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            return PairedShootingGalleryEquipmentViewModels.FirstOrDefault(x => x.HasShootingGalleryEquipment && x.ShootingGalleryEquipmentViewModel.Equals(shootingGalleryEquipmentViewModel));
        }

        /// <summary>
        /// True as soon as any pair exists, even one whose client and equipment slots are both
        /// empty.
        /// </summary>
        public bool HasClientEquipmentPairs()
        {
            return PairedShootingGalleryEquipmentViewModels.Any();
        }

        /// <summary>
        /// The only overload that takes the pair itself out of the collection. The others just
        /// clear one of its slots.
        /// </summary>
        public bool Remove(PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel)
        {
            return PairedShootingGalleryEquipmentViewModels.Remove(pairedShootingGalleryEquipmentViewModel);
        }

        /// <summary>
        /// Clears only the equipment slot, so the pair stays listed even if it becomes empty. The
        /// out value is null when false is returned.
        /// </summary>
        public bool Remove(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel, out PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel)
        {
            pairedShootingGalleryEquipmentViewModel = Find(shootingGalleryEquipmentViewModel);
            if (pairedShootingGalleryEquipmentViewModel == null)
                return false;

            pairedShootingGalleryEquipmentViewModel.ClearShootingGalleryEquipmentViewModel();
            return true;
        }

        public bool Remove(ShootingGalleryClientViewModel shootingGalleryClientViewModel, out PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel)
        {
            pairedShootingGalleryEquipmentViewModel = Find(shootingGalleryClientViewModel);
            if (pairedShootingGalleryEquipmentViewModel == null)
                return false;

            pairedShootingGalleryEquipmentViewModel.ClearShootingGalleryClientViewModel();
            return true;
        }

        /// <summary>
        /// Find(Guid) matches a pair through either member, and both members are compared again
        /// here. If the client and the equipment share the id, both slots are cleared. A pair
        /// reporting IsEmpty gives false, with the pair still handed out.
        /// </summary>
        public bool Remove(Guid id, out PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel)
        {
            pairedShootingGalleryEquipmentViewModel = Find(id);
            if (pairedShootingGalleryEquipmentViewModel == null)
                return false;

            if (pairedShootingGalleryEquipmentViewModel.IsEmpty)
                return false;

            if (pairedShootingGalleryEquipmentViewModel.HasShootingGalleryClient)
            {
                if (pairedShootingGalleryEquipmentViewModel.ShootingGalleryClientViewModel.Id.Equals(id))
                    pairedShootingGalleryEquipmentViewModel.ClearShootingGalleryClientViewModel();
            }

            if (pairedShootingGalleryEquipmentViewModel.HasShootingGalleryEquipment)
            {
                if (pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel.Id.Equals(id))
                    pairedShootingGalleryEquipmentViewModel.ClearShootingGalleryEquipmentViewModel();
            }

            return true;
        }

        /// <summary>
        /// Locates the pair by the MAC address in the response. Returns false when no pair matches,
        /// and otherwise returns whatever the pair's own UpdateIpAddress reports.
        /// </summary>
        public bool UpdateIpAddress(ShootingGalleryClientResponse shootingGalleryClientResponse)
        {
            var pairedShootingGalleryEquipmentViewModel = Find(shootingGalleryClientResponse.MacAddress);
            return pairedShootingGalleryEquipmentViewModel != null && pairedShootingGalleryEquipmentViewModel.UpdateIpAddress(shootingGalleryClientResponse);
        }

        /// <summary>
        /// Always true, so the command never disables itself.
        /// </summary>
        private bool _CanSwap(object arg)
        {
            return true;
        }

        /// <summary>
        /// The id may belong to either member of a pair, so an equipment id returns the client of
        /// that same pair, which can be null when the client slot is empty.
        /// </summary>
        public ShootingGalleryClientViewModel FindShootingGalleryClientViewModelById(Guid id)
        {
            var pairedShootingGalleryEquipmentViewModel = Find(id);
            return pairedShootingGalleryEquipmentViewModel == null ? null : pairedShootingGalleryEquipmentViewModel.ShootingGalleryClientViewModel;
        }

        /// <summary>
        /// First pair in collection order whose client or equipment carries the id. The Has checks
        /// keep Id from being read on an empty slot.
        /// </summary>
        private PairedShootingGalleryEquipmentViewModel Find(Guid id)
        {
            return PairedShootingGalleryEquipmentViewModels.FirstOrDefault(x => (x.HasShootingGalleryClient && x.ShootingGalleryClientViewModel.Id.Equals(id)) || (x.HasShootingGalleryEquipment && x.ShootingGalleryEquipmentViewModel.Id.Equals(id)));
        }

        private PairedShootingGalleryEquipmentViewModel Find(ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            return PairedShootingGalleryEquipmentViewModels.FirstOrDefault(x => x.HasShootingGalleryClient && x.ShootingGalleryClientViewModel.Equals(shootingGalleryClientViewModel));
        }

        /// <summary>
        /// Compares with string.Equals on the pair's MacAddress, which is ordinal and
        /// case-sensitive, so differently cased MAC text does not match.
        /// </summary>
        private PairedShootingGalleryEquipmentViewModel Find(string macAddress)
        {
            return PairedShootingGalleryEquipmentViewModels.FirstOrDefault(x => x.MacAddress.Equals(macAddress));
        }

        /// <summary>
        /// Silently ignores anything that is not SwapTagParameters. Checks run in the listed order
        /// and the first matching origination type wins. An origination object of any other type
        /// does nothing.
        /// </summary>
        private void Swap(object obj)
        {
            if (!(obj is SwapTagParameters))
                return;

            var swapTagParameters = obj as SwapTagParameters;
            if (swapTagParameters.OriginationObject is UnassignedShootingGalleryDevicesViewModel)
                SwapFromUnassignedShootingGalleryDevicesViewModel(swapTagParameters.OriginationObject as UnassignedShootingGalleryDevicesViewModel);
            else if (swapTagParameters.OriginationObject is ShootingGalleryClientViewModel)
                SwapFromShootingGalleryClientViewModel(swapTagParameters.OriginationObject as ShootingGalleryClientViewModel);
            else if (swapTagParameters.OriginationObject is ShootingGalleryEquipmentViewModel)
                SwapFromShootingGalleryEquipmentViewModel(swapTagParameters.OriginationObject as ShootingGalleryEquipmentViewModel);
            else if (swapTagParameters.OriginationObject is ShootingGalleryDeviceGroupViewModel)
                AddClientsAndEquipmentFromGroup(swapTagParameters.OriginationObject as ShootingGalleryDeviceGroupViewModel);
            else if (swapTagParameters.OriginationObject is SelectedShootingGalleryEquipmentViewModel)
                SwapFromSelectedShootingGalleryEquipmentViewModel(swapTagParameters.OriginationObject as SelectedShootingGalleryEquipmentViewModel);
        }

        /// <summary>
        /// Moves every equipment item of the other selection into pairs here, then clears that
        /// selection so the items are not held in both places.
        /// </summary>
        private void SwapFromSelectedShootingGalleryEquipmentViewModel(SelectedShootingGalleryEquipmentViewModel selectedShootingGalleryEquipmentViewModel)
        {
            selectedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModels.ForEach(AddEquipmentToFirstOpenPairOrNewPair);
            selectedShootingGalleryEquipmentViewModel.Clear();
        }

        /// <summary>
        /// Places the equipment only if the setup page actually removed it from the unassigned
        /// list. A device not found there is ignored rather than being paired twice.
        /// </summary>
        private void SwapFromShootingGalleryEquipmentViewModel(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            var removed = _shootingGallerySetupPageViewModel.RemoveFromUnassigned(shootingGalleryEquipmentViewModel);
            if (!removed)
                return;

            AddEquipmentToFirstOpenPairOrNewPair(shootingGalleryEquipmentViewModel);
        }

        /// <summary>
        /// Same guard as for equipment: without a successful removal from the unassigned list, the
        /// client is not paired.
        /// </summary>
        private void SwapFromShootingGalleryClientViewModel(ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            var removed = _shootingGallerySetupPageViewModel.RemoveFromUnassigned(shootingGalleryClientViewModel);
            if (!removed)
                return;

            AddClientToFirstOpenPairOrNewPair(shootingGalleryClientViewModel);
        }

        /// <summary>
        /// Takes every group of the unassigned view model, each of which is emptied once its
        /// members are placed.
        /// </summary>
        private void SwapFromUnassignedShootingGalleryDevicesViewModel(UnassignedShootingGalleryDevicesViewModel unassignedShootingGalleryDevicesViewModel)
        {
            AddClientsAndEquipmentFromGroups(unassignedShootingGalleryDevicesViewModel.ShootingGalleryDeviceGroupViewModels);
        }

        private void AddClientsAndEquipmentFromGroups(IEnumerable<ShootingGalleryDeviceGroupViewModel> shootingGalleryDeviceGroupViewModel)
        {
            shootingGalleryDeviceGroupViewModel.ForEach(AddClientsAndEquipmentFromGroup);
        }

        /// <summary>
        /// Clients are placed before equipment, and the group is cleared afterward. For example, 2
        /// clients and 3 equipment items dropped on an empty list produce pairs 0 and 1 with
        /// clients. The first two equipment items fill those pairs, and the third creates pair 2
        /// holding equipment only.
        /// </summary>
        private void AddClientsAndEquipmentFromGroup(ShootingGalleryDeviceGroupViewModel shootingGalleryDeviceGroupViewModel)
        {
            shootingGalleryDeviceGroupViewModel.ShootingGalleryClientViewModels.ForEach(AddClientToFirstOpenPairOrNewPair);
            shootingGalleryDeviceGroupViewModel.ShootingGalleryEquipmentViewModels.ForEach(AddEquipmentToFirstOpenPairOrNewPair);
            shootingGalleryDeviceGroupViewModel.Clear();
        }

        /// <summary>
        /// Fills the earliest pair without a client, even one far down the list. Only when every
        /// pair has a client is a new pair built and appended.
        /// </summary>
        public void AddClientToFirstOpenPairOrNewPair(ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            var pairedShootingGalleryEquipmentViewModel = FindFirstPairWithoutClient();
            if (pairedShootingGalleryEquipmentViewModel != null)
            {
                pairedShootingGalleryEquipmentViewModel.ShootingGalleryClientViewModel = shootingGalleryClientViewModel;
                return;
            }
            pairedShootingGalleryEquipmentViewModel = MakePairedShootingGalleryEquipmentViewModel();
            pairedShootingGalleryEquipmentViewModel.ShootingGalleryClientViewModel = shootingGalleryClientViewModel;
            Add(pairedShootingGalleryEquipmentViewModel);
        }

        /// <summary>
        /// Mirror of the client routine for the equipment slot.
        /// </summary>
        public void AddEquipmentToFirstOpenPairOrNewPair(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            var pairedShootingGalleryEquipmentViewModel = FindFirstPairWithoutEquipment();
            if (pairedShootingGalleryEquipmentViewModel != null)
            {
                pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel = shootingGalleryEquipmentViewModel;
                return;
            }
            pairedShootingGalleryEquipmentViewModel = MakePairedShootingGalleryEquipmentViewModel();
            pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel = shootingGalleryEquipmentViewModel;
            Add(pairedShootingGalleryEquipmentViewModel);
        }

        /// <summary>
        /// The name is formatted from the count before the new pair is added, so the first pair
        /// gets 0 and the next gets 1. Because the count drops after Remove(pair) or Clear, a later
        /// pair can reuse a name that is already in use.
        /// </summary>
        private PairedShootingGalleryEquipmentViewModel MakePairedShootingGalleryEquipmentViewModel()
        {
            var name = DisplayResources.ShootingGalleryPairDefaultNameFormat.FormatWith(PairedShootingGalleryEquipmentViewModels.Count);
            return new PairedShootingGalleryEquipmentViewModel(_shootingGallerySetupPageViewModel, name);
        }

        /// <summary>
        /// Returns the first match in collection order, which decides which pair an incoming client
        /// joins. Returns null when every pair has a client.
        /// </summary>
        private PairedShootingGalleryEquipmentViewModel FindFirstPairWithoutClient()
        {
            return PairedShootingGalleryEquipmentViewModels.FirstOrDefault(x => !x.HasShootingGalleryClient);
        }

        private PairedShootingGalleryEquipmentViewModel FindFirstPairWithoutEquipment()
        {
            return PairedShootingGalleryEquipmentViewModels.FirstOrDefault(x => !x.HasShootingGalleryEquipment);
        }

        public ShootingGalleryEquipmentViewModel FindShootingGalleryEquipmentViewModelById(Guid id)
        {
            var pairedShootingGalleryEquipmentViewModel = Find(id);
            return pairedShootingGalleryEquipmentViewModel == null ? null : pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel;
        }

        /// <summary>
        /// Same slot clearing as the overload with an out parameter. The pair stays in the
        /// collection.
        /// </summary>
        public bool Remove(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            var pairedShootingGalleryEquipmentViewModel = Find(shootingGalleryEquipmentViewModel);
            if (pairedShootingGalleryEquipmentViewModel == null)
                return false;

            pairedShootingGalleryEquipmentViewModel.ClearShootingGalleryEquipmentViewModel();
            return true;
        }

        /// <summary>
        /// Clears only the client slot of the matching pair. Returns false when no pair holds this
        /// client.
        /// </summary>
        public bool Remove(ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            var pairedShootingGalleryEquipmentViewModel = Find(shootingGalleryClientViewModel);
            if (pairedShootingGalleryEquipmentViewModel == null)
                return false;

            pairedShootingGalleryEquipmentViewModel.ClearShootingGalleryClientViewModel();
            return true;
        }

        /// <summary>
        /// Removes every pair, after which HasClientEquipmentPairs returns false and new pairs are
        /// numbered from 0 again.
        /// </summary>
        public void Clear()
        {
            PairedShootingGalleryEquipmentViewModels.Clear();
        }
    }
}
