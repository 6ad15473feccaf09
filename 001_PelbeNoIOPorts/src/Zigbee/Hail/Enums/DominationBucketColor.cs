namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    public enum DominationBucketColor : int
    {
        /// <summary>
        /// Custom is 0, so a zero-filled or default value reads as Custom, not Off.
        /// </summary>
        Custom = 0,
        Off = 1,
        White = 2,
        WhitePulse = 3,
        RedPulse = 4,
        GreenPulse = 5,
        BluePulse = 6,
        RedGreenBluePulse = 7,
        YellowPulse = 8,
        PurplePulse = 9,
        OrangePulse = 10,
        GrayPulse = 11,
        /// <summary>
        /// Solid colors follow the pulse colors in the same order, so for Red through Gray the
        /// solid value is the pulse value plus 8; for example RedPulse 4 becomes Red 12.
        /// </summary>
        Red = 12,
        Green = 13,
        Blue = 14,
        Yellow = 15,
        Purple = 16,
        Orange = 17,
        Gray = 18,

        // The score and setup screens' names: a deactivated box goes dark, the normal (automatic)
        // colour is white, the first team's colour and the one bucket of other modes are red.
        Black = Off,
        None = Off,
        Inactive = Off,
        Normal = White,
        TeamOne = Red,
        Automatic = White,
        RED = Red,
        Keypad = Red
    }
}
