/*
 * Operations the shooting-gallery sub-page passes to its current state. An implementation may
 * switch the page's state through ShootingGallerySubPageViewModel.ChangeState, or may throw
 * NotSupportedException.
 */
namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface IShootingGallerySubPageState
    {
        void RemovePairableHostArmoryDevice(ShootingGallerySubPageViewModel shootingGallerySubPageViewModel,
            ShootingGalleryClientViewModel shootingGalleryClientViewModel);

        void SelectPairableHostArmoryDevice(ShootingGallerySubPageViewModel shootingGallerySubPageViewModel,
            PairableHostArmoryDeviceViewModel pairableHostArmoryDeviceViewModel);

        void SelectShootingGalleryClient(ShootingGallerySubPageViewModel shootingGallerySubPageViewModel,
            ShootingGalleryClientViewModel shootingGalleryClientViewModel);
    }
}
