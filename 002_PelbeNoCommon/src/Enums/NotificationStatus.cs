namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the features of a notification.
    /// </summary>
    public enum NotificationStatus
    {
        /// <summary>
        /// Specifies an error notification.
        /// </summary>
        Error = 0,

        /// <summary>
        /// Specifies an add notification.
        /// </summary>
        Add,

        /// <summary>
        /// Specifies a success notification.
        /// </summary>
        Success,

        /// <summary>
        /// Specifies a warning notification.
        /// </summary>
        Warning,
    }
}
