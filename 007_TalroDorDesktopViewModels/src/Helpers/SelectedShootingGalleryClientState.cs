/*
 * Page state for when a shooting-gallery client is selected. It keeps the one selected client and
 * that client's IsSelected flag in step, and lets the user either unpair the client's device or
 * move on to picking a device. Selecting the same client again clears the selection and returns
 * the page to Starting, while selecting a different client only moves the selection.
 */
using System;
using TalroDor.Desktop.ViewModels.Interfaces;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public sealed class SelectedShootingGalleryClientState : IShootingGallerySubPageState
    {
        private static volatile SelectedShootingGalleryClientState _instance;
        private static readonly object SyncRoot = new object();
        private ShootingGalleryClientViewModel _shootingGalleryClientViewModel;

        private SelectedShootingGalleryClientState()
        {
        }

        public static SelectedShootingGalleryClientState Instance
        {
            get
            {
                if ( _instance != null )
                    return _instance;

                lock ( SyncRoot )
                {
                    if ( _instance == null )
                        _instance = new SelectedShootingGalleryClientState();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Only the selected client may be unpaired; a null or different client throws
        /// ArgumentException. Afterwards the selection is cleared and the page returns to Starting.
        /// </summary>
        public void RemovePairableHostArmoryDevice(ShootingGallerySubPageViewModel shootingGallerySubPageViewModel,
            ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            if ( shootingGalleryClientViewModel == null )
                throw new ArgumentException();

            if ( !_shootingGalleryClientViewModel.Equals(shootingGalleryClientViewModel) )
                throw new ArgumentException();

            _shootingGalleryClientViewModel.UnassignPairableHostArmoryDevice();
            SwapCurrentWith();
            shootingGallerySubPageViewModel.ChangeState(StartingShootingGallerySubPageState.Instance);
        }

        /// <summary>
        /// Clears the client selection first, then hands the call to the device state, whose own
        /// rules decide the page's next state.
        /// </summary>
        public void SelectPairableHostArmoryDevice(ShootingGallerySubPageViewModel shootingGallerySubPageViewModel,
            PairableHostArmoryDeviceViewModel pairableHostArmoryDeviceViewModel)
        {
            SwapCurrentWith();
            SelectedPairableHostArmoryDeviceState.Instance.SelectPairableHostArmoryDevice(
                shootingGallerySubPageViewModel, pairableHostArmoryDeviceViewModel);
        }

        public void SelectShootingGalleryClient(ShootingGallerySubPageViewModel shootingGallerySubPageViewModel,
            ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            if ( shootingGalleryClientViewModel == null )
                throw new ArgumentException();

            // First selection: it remembers the client and switches the page into this state, then
            // returns so the equality check below is skipped.
            if ( _shootingGalleryClientViewModel == null )
            {
                SwapCurrentWith(shootingGalleryClientViewModel);
                shootingGallerySubPageViewModel.ChangeState(this);
                return;
            }


            if ( shootingGalleryClientViewModel.Equals(_shootingGalleryClientViewModel) )
            {
                SwapCurrentWith();
                shootingGallerySubPageViewModel.ChangeState(StartingShootingGallerySubPageState.Instance);
            }
            else
            {
                SwapCurrentWith(shootingGalleryClientViewModel);
            }
        }

        /// <summary>
        /// Clears IsSelected on the old client and sets it on the new one. Calling it with no
        /// argument just clears the selection.
        /// </summary>
        private void SwapCurrentWith(ShootingGalleryClientViewModel shootingGalleryClientViewModel = null)
        {
            if ( _shootingGalleryClientViewModel != null )
            {
                _shootingGalleryClientViewModel.IsSelected = false;
            }

            _shootingGalleryClientViewModel = shootingGalleryClientViewModel;

            if ( _shootingGalleryClientViewModel != null )
            {
                _shootingGalleryClientViewModel.IsSelected = true;
            }
        }
    }
}
