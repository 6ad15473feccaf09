/*
 * Byte codes 1 to 4 for kinds of server source; 0 is None.
 */
namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    public enum ServerCodes : byte
    {
        None = 0,
        LandMine = 1,
        Base = 2,
        Admin = 3,
        Controller = 4
    }
}
