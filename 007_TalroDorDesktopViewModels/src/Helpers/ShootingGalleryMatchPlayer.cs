/*
 * Gives the shooting gallery a player view over a match host device view model. It forwards score
 * changes as doubles and reports the team color of the model's parent.
 */
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public class ShootingGalleryMatchPlayer
    {
        private readonly MatchHostDeviceViewModel _matchHostDeviceViewModel;

        public ShootingGalleryMatchPlayer(MatchHostDeviceViewModel matchHostDeviceViewModel)
        {
            _matchHostDeviceViewModel = matchHostDeviceViewModel;
        }
        
        public void AddToScoreDouble(double amount)
        {
            _matchHostDeviceViewModel.AddToScoreDouble(amount);
        }

        public void SubtractFromScoreDouble(double amount)
        {
            _matchHostDeviceViewModel.SubtractFromScoreDouble(amount);
        }

        /// <summary>
        /// Falls back to White when the view model or its Parent is null.
        /// </summary>
        public TeamColor TeamColor => _matchHostDeviceViewModel?.Parent?.TeamColor ?? TeamColor.White;
    }
}
