/*
 * State shown after a civilian target is hit; it displays the "CivilianShot" picture. Its timer
 * comes from ShowCivilianSeconds, through CivilianGameState. Until the timer runs out, flips are
 * ignored. After that it behaves like the civilian state: it empties on FlipCivilian or Update, or
 * becomes a terrorist on FlipTerrorist. A hit here only flickers the shooter's color and changes
 * neither the score nor the state.
 */
using TalroDor.Windows.ViewModels.Interfaces;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class CivilianShotGameState : BaseDurationGameState
    {
        public CivilianShotGameState(double durationSeconds)
            : base(durationSeconds)
        {
        }

        public override void FlipCivilian(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            if (IsNotExpired)
                return;

            pairedShootingGalleryEquipmentViewModel.ChangeState(EmptyGameState.Instance);
        }

        public override void FlipTerrorist(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            if (IsNotExpired)
                return;

            var gameDuration = pairedShootingGalleryEquipmentViewModel.GetRandomTerroristDuration();

            pairedShootingGalleryEquipmentViewModel.ChangeState(new TerroristGameState(gameDuration));
        }

        public override void ShotBy(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel, ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            pairedShootingGalleryEquipmentViewModel.Flicker(shootingGalleryEquipmentViewModel.TeamColor);
        }

        public override void ShowPicture(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            pairedShootingGalleryEquipmentViewModel.Show("CivilianShot");
        }

        public override void Update(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            FlipCivilian(pairedShootingGalleryEquipmentViewModel);
        }
    }
}
