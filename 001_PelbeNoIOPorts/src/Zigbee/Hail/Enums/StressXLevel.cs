namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    /// <summary>
    /// Used for StressXPlus to change the IrTranscievers User Mode to enable shocking.
    /// This device has 15 shock levels colored green, yellow, and then red
    /// as shocking increases.
    /// </summary>
    public enum StressXLevel : byte
    {
        /// <summary>
        /// LevelID:1 Just vibration/beeping, Color:Green
        /// </summary>
        Vibrate = 0,

        /// <summary>
        /// LevelID:2-5 Shocking, Color:Yellow
        /// </summary>
        ShockLevel1 = 1,

        ShockLevel2 = 2,

        ShockLevel3 = 3,

        ShockLevel4 = 4,

        /// <summary>
        /// LevelID:6-15 Shocking, Color:Red
        /// </summary>
        ShockLevel5 = 5,

        ShockLevel6 = 6,

        ShockLevel7 = 7,

        ShockLevel8 = 8,

        ShockLevel9 = 9,

        ShockLevel10 = 10,

        ShockLevel11 = 11,

        ShockLevel12 = 12,

        ShockLevel13 = 13,

        ShockLevel14 = 14,

        ShockLevel15 = 15,

        /// <summary>
        /// CurrentLevel is 255, far outside 0 through 15, so it cannot be mistaken for a real shock
        /// level.
        /// </summary>
        CurrentLevel = 255,

        Max = ShockLevel15
    }
}
