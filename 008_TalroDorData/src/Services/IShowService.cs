using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelbeNo.Common.Exceptions;
using PelbeNo.Web.Common.Exceptions;

namespace TalroDor.Data.Services
{
    /// <summary>
    /// Interface for operations and data access of facility shows.
    /// </summary>
    public interface IShowService
    {
        /// <summary>
        /// Get the facility shows.
        /// </summary>
        /// <exception cref="WebServiceException"></exception>
        IEnumerable<Show> GetShows();

        /// <summary>
        /// Save facility show to the database.
        /// </summary>
        /// <exception cref="WebServiceException"></exception>
        void SaveShow(Show show);

        /// <summary>
        /// Deletes the specified show event from the database.
        /// </summary>
        /// <param name="showEvent">The event show to delete.</param>
        void DeleteShowEvent(ShowEvent showEvent);

        /// <summary>
        /// Deletes the specified show and its associations from the database
        /// </summary>
        /// <param name="show">The show to delete.</param>
        /// <exception cref="WebServiceException"></exception>
        void DeleteShow(Show show);

        /// <summary>
        /// Saves the show definition of the specified game mode to the database.
        /// </summary>
        /// <param name="toGameMode">The game mode with show definition data.</param>
        /// <exception cref="WebServiceException"></exception>
        void SaveGameModeShow(GameMode toGameMode);

        /// <summary>
        /// Gets the list of show preview default.
        /// </summary>
        /// <returns>The list of show preview default value.</returns>
        /// <exception cref="TalroDorException"></exception>
        IEnumerable<ShowPreviewDefault> GetShowPreviewDefaults();

        /// <summary>
        /// Saves the list of show preview defaults to the database.
        /// </summary>
        /// <param name="showPreviewDefaults">List of show preview default to save.</param>
        /// <exception cref="TalroDorException"></exception>
        void SaveShowPreviewDefaults(IEnumerable<ShowPreviewDefault> showPreviewDefaults);

        /// <summary>
        /// Gets the specified show from the database.
        /// </summary>
        /// <param name="id">The identifier of the show to get.</param>
        /// <returns>An TalroDor.Data.Show entity.</returns>
        Show GetShow(Guid? id);

        /// <summary>
        /// Synchronize local database show defaults from the cloud database.
        /// </summary>
        Task SynchronizeLocalDatabase();

        /// <summary>
        /// Synchronize all local shows to the cloud database.
        /// </summary>
        bool UploadShows();
    }
}
