namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Hide takes the implicit value 1, after Players at zero.
    /// </summary>
    public enum GameModeTeamDisplayType
    {
        Players = 0,
        Hide
    }
}
