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
        Black,
        Pink,
        Turquoise,
        Magenta,
        Camo,

        // Other names the callers use for the values above.
        None = Auto,
        Default = Auto,
        NotSet = Auto,
        NoTeam = Auto,
        Unassigned = Auto,
        Unknown = Auto,
        Grey = Gray,
        Silver = Gray,
        DarkGreen = Green,
        Off = Black,
        Turqoise = Turquoise,
        Cyan = Turquoise,
        MagentaTeam = Magenta,

        // Members the other parts use; numbers after those already given.
        SpectreFive = 14,
    }
}
