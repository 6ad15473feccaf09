using System;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// One game-play tile of the play page (a game mode category with its description). Its
    /// category picks the session mode of the same name, where there is one, when sessions are
    /// loaded.
    /// </summary>
    public class GamePlayItemViewModel : BaseViewModel<GamePlayItemViewModel>
    {
        public GamePlayItemViewModel(GameModeCategory category, string description, ICommand selectGamePlayCommand = null)
        {
            Category = category;
            Description = description;
            SelectGamePlayCommand = selectGamePlayCommand;
            IsFeatureEnabled = true;
        }

        public GameModeCategory Category { get; }

        public string Description { get; }

        public ICommand SelectGamePlayCommand { get; }

        public bool IsFeatureEnabled { get => GetValue(c => c.IsFeatureEnabled); set => SetValue(c => c.IsFeatureEnabled, value); }

        public bool IsSelected { get => GetValue(c => c.IsSelected); set => SetValue(c => c.IsSelected, value); }

        /// <summary>
        /// Every tile can be chosen in every match setup mode, as long as its feature is enabled.
        /// </summary>
        public bool CanSelectGamePlay(bool isOnline, bool isUnranked)
        {
            return IsFeatureEnabled;
        }

        public SessionMode GetSessionModeOrDefault(SessionMode sessionMode)
        {
            return Enum.TryParse(Category.ToString(), out SessionMode categorySessionMode) ? categorySessionMode : sessionMode;
        }
    }
}
