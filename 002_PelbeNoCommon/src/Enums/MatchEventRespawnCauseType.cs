namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the different ways a respawn event can be generated.
    /// </summary>
    public enum MatchEventRespawnCauseType
    {
        /// <summary>
        /// Specifies an operator generated respawn.
        /// </summary>
        Operator = 0,

        /// <summary>
        /// Specifies a control box generated respawn.
        /// </summary>
        ControlBox = 1,

        /// <summary>
        /// Specifies a host device timer respawn.
        /// </summary>
        HostDeviceTimer = 2,

        // Members the other parts use; numbers after those already given.
        Auto = 3,
        Expired = 4,
        Forced = 5,
    }
}
