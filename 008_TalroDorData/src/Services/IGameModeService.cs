using System.Collections.Generic;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Exceptions;

namespace TalroDor.Data.Services
{
    /// <summary>
    /// Interface for saving, updating games mode definitions.
    /// </summary>
    public interface IGameModeService
    {
        /// <summary>
        /// Get the list of locally stored game modes with the specified category.
        /// </summary>
        /// <remarks>
        /// This is the list of game mode definitions that are part of the software release.
        /// </remarks>
        /// <param name="category"> The category of the game modes.</param>
        /// <param name="includeCustom">Set to include custom game modes, defaults to false.</param>
        /// <exception cref="TalroDorException"></exception>
        IEnumerable<GameMode> GetGameModes(GameModeCategory category, bool includeCustom = false);

        /// <summary>
        /// Gets the list of locally stored Tactical game modes.
        /// </summary>
        /// <remarks>
        /// This is the list of game mode definitions that are part of the software release.
        /// </remarks>
        /// <exception cref="TalroDorException"></exception>
        IEnumerable<GameMode> GetTacticalNormalGameModes();

        /// <summary>
        /// Gets the Tactical Custom Game Modes
        /// </summary>
        /// <exception cref="TalroDorException"></exception>
        IEnumerable<GameMode> GetTacticalCustomGameModes();

        /// <summary>
        /// Gets the list of locally stored High Volume game modes.
        /// </summary>
        /// <remarks>
        /// This is the list of game mode definitions that are part of the software release.
        /// </remarks>
        /// <exception cref="TalroDorException"></exception>
        IEnumerable<GameMode> GetHighVolumeGameModes();

        /// <summary>
        /// Gets the list of locally stored Dravezo game modes.
        /// </summary>
        /// <remarks>
        /// This is the list of game mode definitions that are part of the software release.
        /// </remarks>
        /// <exception cref="TalroDorException"></exception>
        IEnumerable<GameMode> GetDraveZoNormalGameModes();

        /// <summary>
        /// Gets the Custom DraveZo Game Modes
        /// </summary>
        /// <exception cref="TalroDorException"></exception>
        IEnumerable<GameMode> GetDraveZoCustomGameModes();

        /// <summary>
        /// Saves the provided GameMode to the database
        /// </summary>
        /// <returns>true if the armory devices should be saved</returns>
        /// <exception cref="TalroDorException"></exception>
        bool SaveGameMode(GameMode gameMode, IEnumerable<IArmoryDevice> armoryDevices);

        /// <summary>
        /// Remove MonsterTeams for DraveZo Custom Game
        /// </summary>
        /// <param name="gameMode"> DraveZo Custom Game to be Processed</param>
        /// <exception cref="TalroDorException"></exception>
        bool RemoveMonsterTeams(GameMode gameMode);
    }
}
