namespace PelbeNo.Common.Enums
{
    /// <summary>
    ///  Specifies all possible player modes for the Herblast
    /// </summary>
    public enum HeroBlastPlayerModes
    {
        /// <summary>
        /// Device Selection
        /// </summary>
        DeviceSelection = 0xFF,
        /// <summary>
        /// Standard
        /// </summary>
        Standard = 0x00,
        /// <summary>
        /// Titan
        /// </summary>
        Titan = 0x01,
        /// <summary>
        /// Commando
        /// </summary>
        Commando = 0x02,
        /// <summary>
        /// Medic
        /// </summary>
        Medic = 0x03
    }
}
