/*
 * Holds the show id, the show name and an optional game mode for a show shown on the play page,
 * each stored through the base view model.
 */
using PelbeNo.Windows.ViewModels;
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Desktop.ViewModels
{
    public class PlayPageShowViewModel : BaseViewModel<PlayPageShowViewModel>
    {
        public PlayPageShowViewModel()
        {

        }
        #region Properties
        public Guid ShowId
        {
            get => GetValue(c => c.ShowId);
            set => SetValue(c => c.ShowId, value);
        }
        public string ShowName
        {
            get => GetValue(c => c.ShowName);
            set => SetValue(c => c.ShowName, value);
        }
        /// <summary>
        /// Nullable, so a show can carry no game mode at all.
        /// </summary>
        public GameModeType? GameModeType
        {
            get => GetValue<GameModeType?>(c => c.GameModeType);
            set => SetValue(c => c.GameModeType, value);
        }
        #endregion
    }
}
