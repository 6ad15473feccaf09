/*
 * Idle game state, shared by every context as a single instance. It has no timer, so flips act at
 * once. Each flip asks the context for a random civilian or terrorist duration and builds a new
 * timed state with it. ChangeState then shows that state's picture. A shot only flickers the
 * shooter's team color, and Update does nothing. Because the instance holds no per-target data,
 * the contexts can share it freely.
 */
using System;
using TalroDor.Windows.ViewModels.Interfaces;

namespace TalroDor.Windows.ViewModels.Helpers
{
    /// <summary>
    ///     The empty state
    ///     This class is a singleton
    /// </summary>

    public class EmptyGameState : IBaseGameState
    {
        /// <summary>
        /// Lazy instance through double-checked locking. After the first creation, callers return
        /// here without taking the lock.
        /// </summary>
        public static EmptyGameState Instance
        {
            get
            {
                if (_combatServiceSingleton != null)
                {
                    return _combatServiceSingleton;
                }

                lock (SyncRoot)
                {
                    // This second check is needed because two threads can both pass the unlocked
                    // check. Only the first to enter the lock creates the instance.
                    if (_combatServiceSingleton == null)
                        _combatServiceSingleton = new EmptyGameState();
                }

                return _combatServiceSingleton;
            }
        }

        public void FlipCivilian(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            var gameDuration = pairedShootingGalleryEquipmentViewModel.GetRandomCivilianDuration();

            pairedShootingGalleryEquipmentViewModel.ChangeState(new CivilianGameState(gameDuration));
        }

        public void FlipTerrorist(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            var gameDuration = pairedShootingGalleryEquipmentViewModel.GetRandomTerroristDuration();

            pairedShootingGalleryEquipmentViewModel.ChangeState(new TerroristGameState(gameDuration));
        }

        public void ShotBy(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel, ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            pairedShootingGalleryEquipmentViewModel.Flicker(shootingGalleryEquipmentViewModel.TeamColor);
        }

        public void ShowPicture(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            const string pictureName = "Empty";
            pairedShootingGalleryEquipmentViewModel.Show(pictureName);
        }

        public void Update(IShootingGalleryStateContext pairedShootingGalleryEquipmentViewModel)
        {
            /*
             * This class has no state data, and is a singleton. 
             * The paired shooting gallery view manages changes from this code.
             * There is nothing to do here.
             */
        }

        #region Fields

        private static readonly object SyncRoot = new Object();
        /// <summary>
        /// Volatile makes the unlocked read in Instance see a fully published reference once one
        /// has been set.
        /// </summary>
        private static volatile EmptyGameState _combatServiceSingleton;

        #endregion

        #region Constructors

        /// <summary>
        /// The private constructor makes Instance the only way to get this state.
        /// </summary>
        private EmptyGameState()
        {
        }

        #endregion
    }
}
