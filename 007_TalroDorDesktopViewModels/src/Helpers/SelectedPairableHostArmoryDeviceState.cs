/*
 * Page state for when a pairable armory device is selected. It holds the single selected device,
 * keeps that device's IsSelected flag in step, and pairs the device with the next client the user
 * selects. Selecting the same device again clears the selection and returns the page to the
 * Starting state, while selecting another device only moves the selection.
 */
using System;
using TalroDor.Desktop.ViewModels.Interfaces;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public sealed class SelectedPairableHostArmoryDeviceState : IShootingGallerySubPageState
    {
        /// <summary>
        /// Created lazily, once per process, so every page view model that uses this state shares
        /// one selected device. The volatile field and the lock in Instance stop two threads from
        /// each creating an instance.
        /// </summary>
        private static volatile SelectedPairableHostArmoryDeviceState _instance;
        private static readonly object SyncRoot = new object();
        private PairableHostArmoryDeviceViewModel _pairableHostArmoryDeviceViewModel;

        private SelectedPairableHostArmoryDeviceState()
        {
        }

        public static SelectedPairableHostArmoryDeviceState Instance
        {
            get
            {
                if ( _instance != null )
                    return _instance;

                lock ( SyncRoot )
                {
                    if ( _instance == null )
                        _instance = new SelectedPairableHostArmoryDeviceState();
                }

                return _instance;
            }
        }

        public void RemovePairableHostArmoryDevice(ShootingGallerySubPageViewModel shootingGallerySubPageViewModel,
            ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Handles three cases. If nothing is selected, it selects the device and switches the page
        /// to this state. If the same device is selected again, it clears the selection and returns
        /// to Starting. If a different device is chosen, it swaps the selection without changing
        /// state. A null device throws ArgumentException.
        /// </summary>
        public void SelectPairableHostArmoryDevice(ShootingGallerySubPageViewModel shootingGallerySubPageViewModel,
            PairableHostArmoryDeviceViewModel pairableHostArmoryDeviceViewModel)
        {
            if ( pairableHostArmoryDeviceViewModel == null )
                throw new ArgumentException();

            if ( _pairableHostArmoryDeviceViewModel == null )
            {
                SwapCurrentWith(pairableHostArmoryDeviceViewModel);
                shootingGallerySubPageViewModel.ChangeState(this);
            }
            else if ( _pairableHostArmoryDeviceViewModel.Equals(pairableHostArmoryDeviceViewModel) )
            {
                SwapCurrentWith();
                shootingGallerySubPageViewModel.ChangeState(StartingShootingGallerySubPageState.Instance);
            }
            else
            {
                SwapCurrentWith(pairableHostArmoryDeviceViewModel);
            }
        }

        /// <summary>
        /// Expects a device to be selected already, which holds whenever the page reached this
        /// state through SelectPairableHostArmoryDevice. The client's previous device is marked
        /// unassigned before the selected device is marked assigned and paired with the client.
        /// </summary>
        public void SelectShootingGalleryClient(ShootingGallerySubPageViewModel shootingGallerySubPageViewModel,
            ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            if ( shootingGalleryClientViewModel == null )
                throw new ArgumentException();

            if ( shootingGalleryClientViewModel.PairableHostArmoryDeviceViewModel != null )
            {
                shootingGalleryClientViewModel.PairableHostArmoryDeviceViewModel.IsAssigned = false;
            }

            _pairableHostArmoryDeviceViewModel.IsAssigned = true;
            shootingGalleryClientViewModel.UpdatePair(_pairableHostArmoryDeviceViewModel);

            SwapCurrentWith();
            shootingGallerySubPageViewModel.ChangeState(StartingShootingGallerySubPageState.Instance);
        }

        /// <summary>
        /// Clears IsSelected on the old device and sets it on the new one. Calling it with no
        /// argument just clears the selection.
        /// </summary>
        private void SwapCurrentWith(PairableHostArmoryDeviceViewModel pairableHostArmoryDeviceViewModel = null)
        {
            if ( _pairableHostArmoryDeviceViewModel != null )
            {
                _pairableHostArmoryDeviceViewModel.IsSelected = false;
            }

            _pairableHostArmoryDeviceViewModel = pairableHostArmoryDeviceViewModel;

            if ( _pairableHostArmoryDeviceViewModel != null )
            {
                _pairableHostArmoryDeviceViewModel.IsSelected = true;
            }
        }
    }
}
