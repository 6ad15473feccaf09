namespace PelbeNo.Common.Updater
{
    /// <summary>
    ///     The state of the whole operation. The operation of this class is much more complex than it looks. This will help
    ///     simplify that state.
    /// </summary>
    public enum UpdaterState
    {
        /// <summary>
        ///     At this phase, the updater is waiting.  This is most often the initialization state.
        /// </summary>
        Waiting,

        /// <summary>
        ///     Cannot retrieve new version number, there is no internet.
        /// </summary>
        NoInternet,

        /// <summary>
        ///     The URL that we are trying to download from had a 404 error.
        /// </summary>
        UpdateLocation404,

        /// <summary>
        ///     Now downloading the product information file.
        /// </summary>
        DownloadingProductInformation,

        /// <summary>
        ///     Now downloading the individual information files.
        /// </summary>
        DownloadingInformationFiles,

        /// <summary>
        ///     Individual information files complete.
        /// </summary>
        DownloadingInformationFilesComplete,

        /// <summary>
        ///     Now loading the downloaded information files as update objects.
        /// </summary>
        LoadingInformationFiles,

        /// <summary>
        ///     Loading the information files complete.
        /// </summary>
        LoadingInformationFilesComplete,

        /// <summary>
        ///     We are now downloading the actual update components.
        /// </summary>
        DownloadingUpdateObjects,

        /// <summary>
        ///     The updating components complete, but validation for each of them is still occuring.
        /// </summary>
        DownloadingUpdateObjectsComplete,

        /// <summary>
        ///     Actions are executing.
        /// </summary>
        ExecutingActions,

        /// <summary>
        ///     Scripts are executing.
        /// </summary>
        ExecutingScripts,

        /// <summary>
        ///     Executing the file move.
        /// </summary>
        ExecutingFileMove,

        /// <summary>
        ///     The update is complete. Though not returned from UpdateComplete, this state is set in the updater's status as a
        ///     flag.
        /// </summary>
        UpdateComplete,

        /// <summary>
        ///     The product version of the executing application is the same version as the latest on the server
        /// </summary>
        NoUpdateNeeded,

        /// <summary>
        ///     The update has failed.
        /// </summary>
        Failed,

        /// <summary>
        ///     Waiting for the user to acknowledge the new version from the server.
        /// </summary>
        RequestAcknowledgement,

        // The launcher's names for the states above.
        Pinging = Waiting,
        SiteOffline = UpdateLocation404,
        DownloadingDambuster = DownloadingProductInformation,
        Downloading = DownloadingInformationFiles,
        AuthenticatingToken = DownloadingInformationFilesComplete,
        Patching = LoadingInformationFiles,
        FinishingPatch = LoadingInformationFilesComplete,
        ApplyUpdate = DownloadingUpdateObjects,
        Updating = ExecutingFileMove,
        HandlingCustomActions = ExecutingActions,
        UpToDate = NoUpdateNeeded,
        Error = Failed,
        UpdateRequired = RequestAcknowledgement,
    }
}
