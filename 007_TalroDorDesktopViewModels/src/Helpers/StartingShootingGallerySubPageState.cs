/*
 * Idle state of the shooting-gallery sub-page, used while nothing is selected. Selecting a client
 * or a device passes the call to the matching singleton state, whose own rules then switch the
 * page into that state. Removing a device is not supported here and throws NotSupportedException.
 */
using System;
using TalroDor.Desktop.ViewModels.Interfaces;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public sealed class StartingShootingGallerySubPageState : IShootingGallerySubPageState
    {
        private static volatile StartingShootingGallerySubPageState _instance;
        private static readonly object SyncRoot = new object();

        private StartingShootingGallerySubPageState()
        {
        }

        /// <summary>
        /// Created lazily, once, with double-checked locking. The selected states return the page
        /// to this instance after a pairing, an unpairing or a repeated selection.
        /// </summary>
        public static StartingShootingGallerySubPageState Instance
        {
            get
            {
                if ( _instance != null )
                    return _instance;

                lock ( SyncRoot )
                {
                    if ( _instance == null )
                        _instance = new StartingShootingGallerySubPageState();
                }

                return _instance;
            }
        }

        public void RemovePairableHostArmoryDevice(ShootingGallerySubPageViewModel shootingGallerySubPageViewModel,
            ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            throw new NotSupportedException();
        }

        public void SelectPairableHostArmoryDevice(ShootingGallerySubPageViewModel shootingGallerySubPageViewModel,
            PairableHostArmoryDeviceViewModel pairableHostArmoryDeviceViewModel)
        {
            SelectedPairableHostArmoryDeviceState.Instance.SelectPairableHostArmoryDevice(
                shootingGallerySubPageViewModel, pairableHostArmoryDeviceViewModel);
        }

        public void SelectShootingGalleryClient(ShootingGallerySubPageViewModel shootingGallerySubPageViewModel,
            ShootingGalleryClientViewModel shootingGalleryClientViewModel)
        {
            SelectedShootingGalleryClientState.Instance.SelectShootingGalleryClient(shootingGallerySubPageViewModel,
                shootingGalleryClientViewModel);
        }
    }
}
