namespace TalroDor.Windows.ViewModels.Enums {
    /// <summary>
    /// Custom and built-in game modes are split for both tactical and dravezo play.
    /// </summary>
    public enum GameModeCategory {
        TacticalCustom,
        TacticalGameMode,
        HighVolume,
        DraveZoCustom,
        DraveZoGameMode,
    }
}
