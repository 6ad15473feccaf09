namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies known match upload states.
    /// </summary>
    public enum MatchUploadedState
    {
        /// <summary>
        /// Specifies that a match does not participate in on demand uploads.
        /// </summary>
        NotApplicable = 0,

        /// <summary>
        /// Specifies that a match has been explicitly cancelled by user and does not participate in on demand uploads.
        /// </summary>
        Cancelled = 1,

        /// <summary>
        /// Specifies that a match is waiting to be uploaded.
        /// </summary>
        Pending = 2,

        /// <summary>
        /// Specifies that a match has been uploaded.
        /// </summary>
        Uploaded = 3,

        // Members the other parts use; numbers after those already given.
        Complete = 4,
        NotUploaded = 5,
        ReadyForUpload = 6,
        ResultUploadCancelled = Cancelled,
        Saved = 8,
        WasUploaded = Uploaded,
    }
}
