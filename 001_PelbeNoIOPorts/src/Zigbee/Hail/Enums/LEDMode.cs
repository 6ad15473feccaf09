namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    public enum LEDMode : byte
    {
        Off = 0,
        Solid = 1,
        Blink = 2,

        /// <summary>
        /// The shooting gallery client drives the LEDs itself.
        /// </summary>
        Isolated = 3,

        // The host's names: lit for a time, flashing a number of times.
        Disabled = Off,
        On = Solid,
        Flash = Blink,
        Group = Solid
    }
}
