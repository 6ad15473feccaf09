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

        // Jail break's convict flash, named Disappear in the other version of that screen.
        Disappear = SelectTargetColor2,
        TurnOff = Off
    }
}
