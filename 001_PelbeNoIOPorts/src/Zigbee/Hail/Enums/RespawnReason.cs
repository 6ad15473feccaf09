namespace PelbeNo.IO.Ports.Zigbee.Hail.Enums
{
    public enum RespawnReason
    {
        /// <summary>
        /// This enum has no explicit underlying type, so it is an int; Invalid is 0, so a default
        /// value is not a real respawn reason.
        /// </summary>
        Invalid = 0,
        Timer = 1,
        RespawnBox = 2,
        Server = 3,

        /// <summary>
        /// A player respawned by bumping into the respawn box's beacon.
        /// </summary>
        BeaconBump = RespawnBox
    }
}
