namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Enums
{
    /// <summary>
    /// Success is 0, and any nonzero value means the game information was not accepted.
    /// </summary>
    public enum ClientGameInformationCode : byte
    {
        /// <summary>
        /// The sent message was received without error.
        /// </summary>
        Success = 0,

        /// <summary>
        /// A previous game is currently registered with this Golf Ball.
        /// The error will need to be cleared on the GB.
        /// </summary>
        InGameFailure = 1,

        /// <summary>
        /// This is a general failure, such as some value that was not
        /// expected being passed in.
        /// </summary>
        OtherFailure = 2
    }
}
