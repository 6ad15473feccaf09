/*
 * Enumerates the game mode choices as one GamePlayItemViewModel per category, each with its
 * localized description and all wired to the command passed in. Each enumeration builds new items
 * in a fixed order: Tactical, EndGame, DraveZo, Traditional, Targets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;
using TalroDor.Common.Services;
using PelbeNo.Common;
using PelbeNo.Common.Languages;

namespace TalroDor.Desktop.ViewModels
{
    public class GamePlayItemViewModelEnumerable : IEnumerable<GamePlayItemViewModel>
    {
        private static readonly Guid MadisonFacilityId = new Guid("0b5311ae-c44d-42a9-90b9-a1526ebfe756");
        private static readonly ILicenseProvider LicenseProvider = PelbeNo.Common.Container.GetObject<ILicenseProvider>();
        private readonly ICommand _command;

        public GamePlayItemViewModelEnumerable(ICommand command)
        {
            _command = command;
        }

        /// <summary>
        /// Iterator: items are created lazily as the caller advances, and each pass builds new
        /// instances, so state set on one pass's items is not seen on the next pass.
        /// </summary>
        public IEnumerator<GamePlayItemViewModel> GetEnumerator()
        {
            yield return new GamePlayItemViewModel(PelbeNo.Common.Enums.GameModeCategory.Tactical, DisplayResources.TacticalGameModeDescription, _command);
            yield return new GamePlayItemViewModel(PelbeNo.Common.Enums.GameModeCategory.EndGame, DisplayResources.HighVolumeDescription, _command);
            yield return new GamePlayItemViewModel(PelbeNo.Common.Enums.GameModeCategory.DraveZo, DisplayResources.DraveZoGameModeDescription, _command);
            yield return new GamePlayItemViewModel(PelbeNo.Common.Enums.GameModeCategory.Traditional, DisplayResources.TraditionalGameModeDescription, _command);
            yield return new GamePlayItemViewModel(PelbeNo.Common.Enums.GameModeCategory.Targets, DisplayResources.TargetsDescription, _command);
        }

        /// <summary>
        /// Forwards to the generic enumerator, so both forms yield the same five items.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
