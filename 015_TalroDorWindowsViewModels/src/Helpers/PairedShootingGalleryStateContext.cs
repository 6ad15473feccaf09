/*
 * Context for the shooting-gallery state pattern. It holds the current IBaseGameState, which
 * starts as the shared empty state. FlipCivilian, FlipTerrorist, ShotBy and Update pass this
 * context on to that state, and the state decides the next step. States call back for random
 * durations, drawn from the two BasicGameFlipDuration objects, and for the display seconds. They
 * also call back for Show and Flicker, which send requests through the shooting gallery service to
 * the paired equipment's IP address. ChangeState swaps the state and shows its picture at once.
 */
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.IP;

namespace TalroDor.Windows.ViewModels.Helpers
{
	public class PairedShootingGalleryStateContext : IShootingGalleryStateContext
    {
        #region Constructors

        /// <summary>
        /// Resolves the service from PelbeNo.Common.Container. The other constructor lets a caller
        /// supply it directly.
        /// </summary>
        public PairedShootingGalleryStateContext(PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel, BasicGameFlipDuration civilianBasicGameFlipDuration, BasicGameFlipDuration terroristBasicGameFlipDuration)
            : this(PelbeNo.Common.Container.GetObject<IShootingGalleryService>(), pairedShootingGalleryEquipmentViewModel, civilianBasicGameFlipDuration, terroristBasicGameFlipDuration)
		{
        }

        public PairedShootingGalleryStateContext(IShootingGalleryService shootingGalleryService, PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel, BasicGameFlipDuration civilianBasicGameFlipDuration, BasicGameFlipDuration terroristBasicGameFlipDuration)
        {
            _shootingGalleryService = shootingGalleryService;
            _pairedShootingGalleryEquipmentViewModel = pairedShootingGalleryEquipmentViewModel;
            _civilianBasicGameFlipDuration = civilianBasicGameFlipDuration;
            _terroristBasicGameFlipDuration = terroristBasicGameFlipDuration;
            // The initial state is assigned without calling ShowPicture, so nothing is displayed
            // until the first ChangeState.
            _baseGameState = EmptyGameState.Instance;
        }

        #endregion

        public string ZigbeeAddress
        {
            // Read live from the equipment view model, so a change to the address there is picked
            // up on the next call, as are IpAddress and TeamColor.
            get { return _pairedShootingGalleryEquipmentViewModel.ZigbeeAddress; }
        }

        private string IpAddress
        {
            get { return _pairedShootingGalleryEquipmentViewModel.IpAddress; }
        }

        private TeamColor TeamColor
        {
            get { return _pairedShootingGalleryEquipmentViewModel.TeamColor; }
        }


        public int ShowCivilianSeconds
        {
            get { return _civilianBasicGameFlipDuration.ShowSeconds; }
        }

        public int ShowTerroristSeconds
        {
            get { return _terroristBasicGameFlipDuration.ShowSeconds; }
        }

        #region Public Methods

        public void ChangeState(IBaseGameState newBaseGameState)
        {
            // The state is replaced before ShowPicture runs, so the picture sent always matches
            // the new state.
            _baseGameState = newBaseGameState;
            _baseGameState.ShowPicture(this);
        }

		public void Flicker(TeamColor teamColor)
		{
			// Maps a team color to an "R,G,B" string; for example, Orange gives "255,128,0".
			// Colors not listed keep "0,0,0". The color is the shooter's team, passed in by the
			// states, not this target's own team.
			var color = "0,0,0";
			switch (teamColor)
			{
				case TeamColor.Blue:
					color = "0,0,255";
					break;
				case TeamColor.Green:
					color = "0,128,0";
					break;
				case TeamColor.Red:
					color = "255,0,0";
					break;
				case TeamColor.Yellow:
					color = "255,255,0";
					break;
				case TeamColor.Purple:
					color = "128,0,128";
					break;
				case TeamColor.Orange:
					color = "255,128,0";
					break;
				case TeamColor.Gray:
					color = "128,128,128";
					break;
				case TeamColor.White:
					color = "255,255,255";
					break;
			}

			_shootingGalleryService.Flicker(IpAddress, color);
		}

        public double GetRandomCivilianDuration()
        {
            // The durations are in seconds, as BaseDurationGameState adds them with AddSeconds.
            return _civilianBasicGameFlipDuration.GetRandomDuration();
        }

        public double GetRandomTerroristDuration()
        {
            return _terroristBasicGameFlipDuration.GetRandomDuration();
        }
        
        public void Show(string pictureName)
        {
            // The picture names come from the states, for example "Empty", "Civilian" or
            // "CivilianShot".
            var showPictureData = new ShootingGalleryClientGameMessage(IpAddress, pictureName);
            _shootingGalleryService.Show(showPictureData);
        }

        public void FlipCivilian()
        {
            // The outcome depends on the current state. A timed state may ignore the flip until
            // its deadline passes.
            _baseGameState.FlipCivilian(this);
        }

        public void FlipTerrorist()
        {
            _baseGameState.FlipTerrorist(this);
        }

        public void ShotBy(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
        {
            _baseGameState.ShotBy(this, shootingGalleryEquipmentViewModel);
        }

        public void Update()
        {
            _baseGameState.Update(this);
        }

        #endregion

        #region Fields

        private readonly BasicGameFlipDuration _civilianBasicGameFlipDuration;
        private readonly PairedShootingGalleryEquipmentViewModel _pairedShootingGalleryEquipmentViewModel;
        private readonly IShootingGalleryService _shootingGalleryService;
        private readonly BasicGameFlipDuration _terroristBasicGameFlipDuration;
        /// <summary>
        /// The only field that changes after construction; each ChangeState replaces it.
        /// </summary>
        private IBaseGameState _baseGameState;

        #endregion
    }
}
