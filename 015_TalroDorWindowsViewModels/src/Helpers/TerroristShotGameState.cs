/*
 * Models a terrorist that has just been hit. TerroristGameState enters it with the context's
 * ShowTerroristSeconds. While that time runs, further shots only make the target flicker, so one
 * terrorist scores at most once. After expiry, Update moves the target to EmptyGameState.Instance.
 * A flip that arrives after expiry goes directly to a civilian or terrorist state, with a random
 * duration from the context.
 */
using TalroDor.Windows.ViewModels.Interfaces;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class TerroristShotGameState : BaseDurationGameState
    {
        public TerroristShotGameState(double durationSeconds) : base(durationSeconds)
        {
        }

        public override void FlipCivilian(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            // A flip before expiry is ignored, so the shot picture stays for its full duration.
            if (IsNotExpired)
            {
                return;
            }

            // The civilian duration is drawn fresh from the context, independent of how long the
            // shot picture was shown.
            var duration = pairedShootingGalleryEquipmentViewModel.GetRandomCivilianDuration();
            pairedShootingGalleryEquipmentViewModel.ChangeState(new CivilianGameState(duration));
        }

        public override void FlipTerrorist(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            if (IsNotExpired)
            {
                return;
            }

            // A new terrorist state is created with a random length, which starts another scoring
            // opportunity.
            var duration = pairedShootingGalleryEquipmentViewModel.GetRandomTerroristDuration();
            pairedShootingGalleryEquipmentViewModel.ChangeState(new TerroristGameState(duration));
        }

        public override void ShotBy(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel, ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            // No Score increment here, so hitting an already shot terrorist earns nothing extra.
            pairedShootingGalleryEquipmentViewModel.Flicker(shootingGalleryEquipmentViewModel.TeamColor);
        }

        public override void ShowPicture(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            pairedShootingGalleryEquipmentViewModel.Show("TerroristShot");
        }

        public override void Update(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            if (IsNotExpired)
            {
                return;
            }

            // Same expiry path as TerroristShootingGameState: the target falls back to the shared
            // empty state.
            pairedShootingGalleryEquipmentViewModel.ChangeState(EmptyGameState.Instance);
        }
    }
}
