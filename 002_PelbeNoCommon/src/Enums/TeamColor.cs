namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Auto is zero, so an unset or default value means Auto rather than a real colour.
    /// </summary>
    public enum TeamColor : short
    {
        Auto,
        Blue,
        Green,
        Red,
        Yellow,
        Purple,
        Orange,
        Gray,
        White,
    }
}
