namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    public enum SpeakerMode : byte
    {
        /// <summary>
        /// The values 0, 1 and 2 line up with Off, Solid and Blink in LEDMode.
        /// </summary>
        Off = 0,
        Solid = 1,
        Beeping = 2,
        StartupTone = 3,

        // The host's names: a tone held for a time, beeps a number of times.
        Disabled = Off,
        Repeated = Solid,
        Beep = Beeping,
        SingleBeep = Beeping,
        None = Off,
        Set = Beeping,
        DynamicLock = Solid
    }
}
