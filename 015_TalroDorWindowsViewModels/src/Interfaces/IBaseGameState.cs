/*
 * Defines one state for a shooting gallery pair. Each method receives the context it acts on, and
 * that context can switch states through IShootingGalleryStateContext.ChangeState. ShotBy also
 * receives a ShootingGalleryEquipmentViewModel.
 */
namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IBaseGameState
    {
        #region Methods

        void FlipCivilian(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel);

        void FlipTerrorist(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel);

        void ShotBy(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel, ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel);

        void ShowPicture(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel);

        void Update(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel);

        #endregion Methods
    }
}
