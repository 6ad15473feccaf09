/*
 * Models a terrorist that was not shot in time and is now shooting. Shots at this point only make
 * the target flicker in the shooter's team colour and change no score or state. Before the
 * duration expires, every transition request is ignored. After expiry, Update drops to
 * EmptyGameState.Instance. A flip that arrives after expiry instead replaces this state with a
 * civilian or terrorist state, whose duration comes from the context's random generators.
 */
using TalroDor.Windows.ViewModels.Interfaces;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class TerroristShootingGameState : BaseDurationGameState
    {
        public TerroristShootingGameState(double durationSeconds) : base(durationSeconds)
        {
        }

        public override void FlipCivilian(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            // Within its duration, a flip request leaves the shooting picture in place.
            if (IsNotExpired)
            {
                return;
            }

            // A new civilian duration is drawn from the context on each flip; this state's own
            // duration plays no part in it.
            var duration = pairedShootingGalleryEquipmentViewModel.GetRandomCivilianDuration();
            pairedShootingGalleryEquipmentViewModel.ChangeState(new CivilianGameState(duration));
        }

        public override void FlipTerrorist(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            if (IsNotExpired)
            {
                return;
            }

            // The terrorist duration is also random, so the cycle can start again without passing
            // through EmptyGameState.
            var duration = pairedShootingGalleryEquipmentViewModel.GetRandomTerroristDuration();
            pairedShootingGalleryEquipmentViewModel.ChangeState(new TerroristGameState(duration));
        }

        public override void ShotBy(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel, ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            // Unlike TerroristGameState, there is no Score change and no ChangeState here, so
            // repeated shots only flicker.
            pairedShootingGalleryEquipmentViewModel.Flicker(shootingGalleryEquipmentViewModel.TeamColor);
        }

        public override void ShowPicture(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            pairedShootingGalleryEquipmentViewModel.Show("TerroristShooting");
        }

        public override void Update(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            if (IsNotExpired)
            {
                return;
            }

            // The shared singleton empty state is reused, so expiry creates no new object.
            pairedShootingGalleryEquipmentViewModel.ChangeState(EmptyGameState.Instance);
        }
    }
}
