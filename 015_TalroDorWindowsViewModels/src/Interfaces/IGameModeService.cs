/*
 * Reads game modes by category, with shortcut methods for the tactical, high volume and DraveZo
 * lists. It also saves one game mode together with armory devices and returns a bool.
 */
using System.Collections.Generic;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IGameModeService
    {
        IEnumerable<IGameMode> GetTacticalNormalGameModes();

        IEnumerable<IGameMode> GetTacticalCustomGameModes();
        
        IEnumerable<IGameMode> GetHighVolumeGameModes();

        IEnumerable<IGameMode> GetDraveZoNormalGameModes();

        IEnumerable<IGameMode> GetDraveZoCustomGameModes();

        IEnumerable<IGameMode> GetGameModes(GameModeCategory category);

        bool SaveGameMode(IGameMode gameMode, IEnumerable<IArmoryDevice> armoryDevices);
    }
}
