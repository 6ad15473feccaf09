using System;

namespace PelbeNo.Common.Updater
{
    /// <summary>
    /// Defines a contract for updating an application, checking its version,
    /// and managing related information such as patch notes and advertisements.
    /// </summary>
    public interface IApplicationUpdater
    {
        /// <summary>
        ///     Event that is triggered when the state of the application updater changes.
        /// </summary>
        event StateChanged StateChangedEvent;

        /// <summary>
        /// Gets the progress percentage of the update process.
        /// </summary>
        double ProgressPercentage { get; }

        /// <summary>
        /// Gets the current state of the application updater.
        /// </summary>
        UpdaterState State { get; }

        /// <summary>
        /// Gets any error that occurred during the update process.
        /// </summary>
        Exception Error { get; }

        /// <summary>
        /// Gets the current version of the application.
        /// </summary>
        Version CurrentVersion { get; }

        /// <summary>
        /// Gets the new version available for the application.
        /// </summary>
        Version NewVersion { get; }

        /// <summary>
        /// Gets the URL for patch notes related to the update.
        /// </summary>
        string PatchNotesUrl { get; }

        /// <summary>
        /// Gets the URL for advertisements about the update or related content.
        /// </summary>
        string AdvertisementUrl { get; }

        /// <summary>
        /// Gets the URL redirecting to the news for the update or related content.
        /// </summary>
        string NewsUrl { get; }

        /// <summary>
        /// Executes the update process for the application.
        /// </summary>
        void Update();

        /// <summary>
        /// Checks if there is an internet connection available.
        /// </summary>
        /// <returns>true if there is an internet connection, otherwise false.</returns>
        bool HasInternet();

        /// <summary>
        /// Resumes the update process if it was paused.
        /// </summary>
        void Resume();

        /// <summary>
        /// Determines if a device update is required for the application.
        /// </summary>
        /// <returns>true if a device update is required, otherwise false.</returns>
        bool RequiresDeviceUpdate();
    }

    /// <summary>
    /// Delegate for the event triggered when the state of the updater changes.
    /// </summary>
    /// <param name="newState">The new state of the updater.</param>
    public delegate void StateChanged(UpdaterState newState);
}
