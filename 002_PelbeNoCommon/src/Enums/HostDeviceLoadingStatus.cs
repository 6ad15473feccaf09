namespace PelbeNo.Common.Enums
{
    using System.ComponentModel.DataAnnotations;
    using PelbeNo.Common.Languages;

    /// <summary>
    /// Specifies the status of the device as it relates to a game/loading state.
    /// </summary>
    public enum HostDeviceLoadingStatus
    {
        /// <summary>
        /// Specifies the device is not loading.
        /// </summary>
        [Display(Name = nameof(DisplayResources.MatchLoadErrorCannotCommunicate), ResourceType = typeof(DisplayResources))]
        NotLoading = 0,

        /// <summary>
        /// Specifies the device is loading its devices.
        /// </summary>
        [Display(Name = nameof(DisplayResources.MatchLoadErrorCannotCommunicate), ResourceType = typeof(DisplayResources))]
        LoadingGameDevices,

        /// <summary>
        /// Specifies the device is finished loading its devices.
        /// </summary>
        LoadingGameDevicesSuccess,

        /// <summary>
        /// Specifies the device is loading game specific information.
        /// </summary>
        [Display(Name = nameof(DisplayResources.MatchLoadErrorUpdateDevice), ResourceType = typeof(DisplayResources))]
        LoadingGameInformation,

        /// <summary>
        /// Specifies the device has finished loading game specific information.
        /// </summary>
        LoadingGameInformationSuccess,

        /// <summary>
        /// Specifies the device is preparing to download device ids.
        /// </summary>
        [Display(Name = nameof(DisplayResources.MatchLoadErrorUpdateDevice), ResourceType = typeof(DisplayResources))]
        PrepareDeviceIdDownload,

        /// <summary>
        /// Specifies the device has completed preparing to download device ids.
        /// </summary>
        PrepareDeviceIdDownloadSuccess,

        /// <summary>
        /// Specifies the device id list is being downloaded.
        /// </summary>
        [Display(Name = nameof(DisplayResources.MatchLoadErrorUpdateDevice), ResourceType = typeof(DisplayResources))]
        DownloadingDeviceIds,

        /// <summary>
        /// Specifies the device is currently checking its integrity.
        /// </summary>
        [Display(Name = nameof(DisplayResources.MatchLoadErrorUpdateDevice), ResourceType = typeof(DisplayResources))]
        IntegrityCheck,

        /// <summary>
        /// Specifies the device has completed its integrity check.
        /// </summary>
        IntegrityCheckSuccess,

        /// <summary>
        /// Specifies the device is changing its status.
        /// </summary>
        SetStatus,

        /// <summary>
        /// Specifies the device has completed changing its status.
        /// </summary>
        SetStatusSuccess,

        /// <summary>
        /// Specifies the device is currently starting the game.
        /// </summary>
        StartGame,

        /// <summary>
        /// Specifies the device is currently setting its server values.
        /// </summary>
        SetServerValues,

        /// <summary>
        /// Specifies the device has finished setting its server values.
        /// </summary>
        SetServerValuesSuccess,

        /// <summary>
        /// Specifies the device is currently stopping the game.
        /// </summary>
        StopGame,

        /// <summary>
        /// Specifies the device has completed stopping the game.
        /// </summary>
        StopGameSuccess,
    }
}
