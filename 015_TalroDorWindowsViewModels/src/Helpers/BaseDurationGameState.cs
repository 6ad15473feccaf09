/*
 * Base for game states that last a fixed time. The deadline is computed once, when the state
 * object is built. Subclasses check IsNotExpired to ignore flip requests until the deadline
 * passes. The five game operations stay abstract.
 */
using System;
using TalroDor.Windows.ViewModels.Interfaces;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public abstract class BaseDurationGameState : IBaseGameState
    {
        private readonly DateTime _expireDateTime;

        protected BaseDurationGameState(double durationSeconds)
        {
            // The deadline uses UTC, so local clock changes such as daylight saving don't shift
            // it. For example, 2.5 seconds built at 12:00:00 expires at 12:00:02.5. A zero or
            // negative duration is already expired.
            _expireDateTime = DateTime.UtcNow.AddSeconds(durationSeconds);
        }

        protected bool IsNotExpired
        {
            get { return DateTime.UtcNow < _expireDateTime; }
        }

        public abstract void FlipCivilian(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel);

        public abstract void FlipTerrorist(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel);

        public abstract void ShotBy(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel, ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel);

        public abstract void ShowPicture(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel);

        public abstract void Update(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel);
    }
}
