/*
 * Pairs a game mode with a count, and exposes the mode's display name for binding.
 */
using PelbeNo.Windows.ViewModels;
using System;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Desktop.ViewModels
{
    public class MissionsCoveredViewModel : BaseViewModel<MissionsCoveredViewModel>
    {
        public MissionsCoveredViewModel(GameModeType gameMode)
        {
            GameModeType = gameMode;
        }
        public string GameModeDisplay => GameModeType.ToDisplayName();
        public GameModeType GameModeType
        {
            get => GetValue(c => c.GameModeType);
            // GameModeDisplay is named in this call because it is derived from GameModeType.
            set => SetValue(c => c.GameModeType, value, c => c.GameModeDisplay);
        }
        public int Count
        {
            get => GetValue<int>(c => c.Count);
            set => SetValue(c => c.Count, value);
        }
    }
}
