/*
 * State in which the paired target shows the "Civilian" picture. Flips are ignored until the
 * duration runs out. After that, FlipCivilian (also reached through Update) returns to the shared
 * empty state, and FlipTerrorist moves to a terrorist state with a random duration. A shot acts at
 * once, whatever the timer: it flickers the shooter's team color, takes one point from the shooter
 * and moves to CivilianShotGameState for ShowCivilianSeconds.
 */
using TalroDor.Windows.ViewModels.Interfaces;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class CivilianGameState : BaseDurationGameState
    {
        public CivilianGameState(double durationSeconds) 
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
            // The shooter is penalised once here. The next state only flickers on later hits, so
            // repeat hits cost nothing more.
            shootingGalleryEquipmentViewModel.Score -= 1;

            pairedShootingGalleryEquipmentViewModel.ChangeState(new CivilianShotGameState(pairedShootingGalleryEquipmentViewModel.ShowCivilianSeconds));
        }

        public override void ShowPicture(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            pairedShootingGalleryEquipmentViewModel.Show("Civilian");
        }

        public override void Update(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            // Update reuses the expiry check, so the first update after the deadline empties the
            // target.
            FlipCivilian(pairedShootingGalleryEquipmentViewModel);
        }
    }
}
