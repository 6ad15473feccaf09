namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    public enum ServerFlashType : int
    {
        /// <summary>
        /// Off is 0, so a default value turns the flash off.
        /// </summary>
        Off = 0,

        ShoulderFlash = 1,
        CircleRepeat = 2,
        CircleOneTime = 3,
        Pulsate = 4,
        PulsateOneTime = 5,
        Heartbeat = 6,
        HeartbeatOneTime = 7,
        AlternatePulsate = 8,
        SolidOn = 9,
        SelectTargetColor2 = 10,

        // The names the two versions of the score screens give the same flashes: where one sends
        // IdleFlashing or Default the other sends TurnOff or Location; jail break's convict flash
        // is Disappear in one and SelectTargetColor2 in the other.
        Disappear = SelectTargetColor2,
        TurnOff = Off,
        IdleFlashing = Off,
        Default = Off,
        Location = Off,
        // ServerFlash builds its segments from the type, so the score screens' other flashes take
        // the one-time pattern nearest their names.
        FlashPretty3 = PulsateOneTime,
        LightUp = PulsateOneTime,
        ShowCurrentHealth = HeartbeatOneTime,
        Respawn = HeartbeatOneTime,
        HostDeviceConnected = CircleOneTime,
        Present = CircleOneTime
    }
}
