namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Enums
{
    /// <summary>
    /// Success is 0, and any nonzero value means the download was not saved.
    /// </summary>
    public enum ClientReportDownloadStatus : byte
    {
        /// <summary>
        /// The agent saved the session.
        /// </summary>
        Success = 0,

        /// <summary>
        /// The download did not match Zigbee’s internal CRC.
        /// </summary>
        CrcFailure = 1,

        /// <summary>
        /// The agent could not find a saved session matching the session
        /// identifier contained in the message.
        /// </summary>
        InvalidSessionId = 2
    }
}
