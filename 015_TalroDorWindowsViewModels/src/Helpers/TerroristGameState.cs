/*
 * Models a target that is showing a terrorist. A shot scores a point for the shooter and swaps the
 * paired target into TerroristShotGameState. If no shot lands before the duration expires, Update
 * moves the target to TerroristShootingGameState. A civilian flip does nothing in this state.
 */
using TalroDor.Windows.ViewModels.Interfaces;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class TerroristGameState : BaseDurationGameState
    {
        public TerroristGameState(double durationSeconds) : base(durationSeconds)
        {
        }

        /// <summary>
        /// The empty body means a civilian flip never interrupts a terrorist that is showing.
        /// </summary>
        public override void FlipCivilian(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
        }

        public override void FlipTerrorist(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            // Until the base duration runs out, this returns early, so a flip requested before
            // expiry leaves the terrorist showing.
            if (IsNotExpired)
            {
                return;
            }

            // The next state's length comes from the context's ShowTerroristSeconds, not from the
            // duration this state was built with.
            pairedShootingGalleryEquipmentViewModel.ChangeState(new TerroristShootingGameState(pairedShootingGalleryEquipmentViewModel.ShowTerroristSeconds));
        }

        public override void ShotBy(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel, ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            pairedShootingGalleryEquipmentViewModel.Flicker(shootingGalleryEquipmentViewModel.TeamColor);
            // The point goes to the shooter, not to the paired target that was hit. There is no
            // expiry check, so a shot counts at any moment in this state.
            shootingGalleryEquipmentViewModel.Score++;

            pairedShootingGalleryEquipmentViewModel.ChangeState(new TerroristShotGameState(pairedShootingGalleryEquipmentViewModel.ShowTerroristSeconds));
        }

        public override void ShowPicture(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            pairedShootingGalleryEquipmentViewModel.Show("Terrorist");
        }

        public override void Update(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            // Expiry therefore always leads to the shooting state, never straight to
            // EmptyGameState.
            FlipTerrorist(pairedShootingGalleryEquipmentViewModel);
        }
    }
}
