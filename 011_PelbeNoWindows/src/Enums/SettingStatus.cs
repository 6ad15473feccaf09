namespace PelbeNo.Windows.Enums
{
    /// <summary>
    /// The state of a setting being read from or written to a device, shown by SettingStatusDisplay and the SettingStatus converters.
    /// </summary>
    public enum SettingStatus
    {
        Unknown,
        Idle,
        Processing,
        Good,
        Error,
        Pending,
        Loading,
        Ready,
        TimedOut,
        Set,
        SetFailed,
        Saved,
        Saving,
        Loaded,
        Valid,
        Invalid,
        Normal,
        Working,
        Waiting,
        Busy,
        Sleep,
        Enabled,
        DISPLAYED,
        STORED,
        ValueReceived,
        Received,
        Requested,
        Response,
        Updating,
        Updated,
        SettingsNotReceived,
        ErrorWhenGetting,
        CheckMark,
        WarningLoading,
        TransferInProcess,
        Synchronized,
        RetrievedFromWeb,
        ProcessingError,
        AckOfWriteValueToDevice,
        NackOfWriteValueToDevice,

        // Other names callers give the three states SettingStatusDisplay and the converters show.
        Success = Good,
        Successful = Good,
        Succeeded = Good,
        Ok = Good,
        Complete = Good,
        Completed = Good,
        Failed = Error,
        Fail = Error,
        Failure = Error,
        PROCESSING = Processing,
        InProgress = Processing
    }
}
