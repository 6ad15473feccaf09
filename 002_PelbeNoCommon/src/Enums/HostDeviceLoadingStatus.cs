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

        // Members the other parts use; numbers after those already given.
        ClearedVirtualTargetsForDownload = 17,
        ClearingVirtualTargetsForDownload = 18,
        DownloadedVirtualTargets = 19,
        DownloadingGameDevices = 20,
        DownloadingIdsComplete = 21,
        DownloadingVirtualTargets = 22,
        InitializingNormalMode = 23,
        InitializingShootingCaptureNormalMode = 24,
        InitializingShootingGalleryNormalMode = 25,
        Loaded = 26,
        LoadedNotReady = 27,
        LoadedYellowTeam = 28,
        RequestingComplete = 29,
        ResendingWriteInformationRequests = 30,
        SendingDeviceIdsToHostSlaveDevice = 31,
        SendingVirtualTargetDevice = 32,
        SendingWriteInformationRequests = 33,
        ServerDownloadAnnounce = 34,
        ServerDownloadPreAnnounce = 35,
        ServerSetValuesInitialised = 36,
        ServerSetValuesSent = 37,
        ServerStartGameSent = 38,
        ServerStopGameInitialised = 39,
        ServerStopGameSent = 40,
        SetStatusInitialised = 41,
        SetStatusSent = 42,
        SpawningFirstMaximum = 43,
        SpawningFirstMinimum = 44,
        UpdatedLoaded = 45,
        VerifyingComplete = 46,
        VerifyingWait = 47,
        WaitingOnGameInformation = 48,
        WaitingOnOtherDevices = 49,
    }
}
