namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    public enum LEDMode : byte
    {
        Off = 0,
        Solid = 1,
        Blink = 2
    }
}
