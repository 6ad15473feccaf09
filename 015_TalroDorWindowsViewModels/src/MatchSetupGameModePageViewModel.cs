/*
 * Configures the custom match setup page for game-mode matches. The page title depends on whether
 * the category is DraveZoGameMode, and the feature component id depends on whether the match is
 * ranked. Offline access is read once from the license provider when the page is constructed, and
 * authentication is always required.
 */
using TalroDor.Common.Services;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using PelbeNo.Common;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels
{
    public class MatchSetupGameModePageViewModel : MatchSetupCustomPageViewModel
    {
        private readonly bool _enableOfflineAccess;

        /// <summary>
        /// Any category other than DraveZoGameMode gets the tactical-mission title.
        /// </summary>
        public MatchSetupGameModePageViewModel(bool isRanked, GameModeCategory gameModeCategory)
            : base(gameModeCategory == GameModeCategory.DraveZoGameMode ? DisplayResources.SetupDraveZoMission : DisplayResources.SetupTacticalMission,
                   isRanked,
                  gameModeCategory,
                  GetFeatureComponentId(isRanked))
        {
            var licenseProvider = Container.GetObject<ILicenseProvider>();
            // The flag is read only here, so a later change to the license feature does not reach
            // an existing instance.
            _enableOfflineAccess = licenseProvider.IsFeatureEnabled("MatchSetupGameModePageViewModelEnableOfflineAccess");
        }

        #region Overrides of MatchSetupCustomPageViewModel

        protected override bool EnableOfflineAccess
        {
            get { return _enableOfflineAccess; }
        }

        protected override bool RequiresAuthentication
        {
            // This is fixed to true, whatever the ranked flag, category or offline setting.
            get { return true; }
        }

        #endregion

        #region Helpers

        private static string GetFeatureComponentId(bool isRanked)
        {
            // For example, isRanked true yields SetupRankedGameModeMatch and false yields
            // SetupUnrankedGameModeMatch.
            return isRanked ? "SetupRankedGameModeMatch" : "SetupUnrankedGameModeMatch";
        }

        #endregion
    }
}
