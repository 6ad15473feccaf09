namespace PelbeNo.Common.Enums
{
    /// <summary>
    ///  Specifies all possible player modes for the Predator Gun
    /// </summary>
    public enum PredatorGunPlayerModes
    {
        /// <summary>
        /// Device Selection
        /// </summary>
        DeviceSelection = 0xFF,
        /// <summary>
        /// Rifle
        /// </summary>
        Rifle = 0x00,
        /// <summary>
        /// Medic
        /// </summary>
        Medic = 0x01
    }
}
