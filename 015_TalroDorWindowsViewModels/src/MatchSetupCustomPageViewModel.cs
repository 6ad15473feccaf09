using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Common.Utility;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// The View-Model for Setting up to play Tactical Custom (Fellowship) missions or Choosing a Hero (or Nation) to play next
    /// </summary>
    public class MatchSetupCustomPageViewModel : MatchSetupPageViewModel
    {
        #region Constructors
        /// <summary>
        /// DraveZoCustom gets the hero/nation title; every other category, including HighVolume,
        /// gets the tactical title.
        /// </summary>
        public MatchSetupCustomPageViewModel(bool isRanked, GameModeCategory gameModeCategory)
            : this(gameModeCategory == GameModeCategory.DraveZoCustom ? DisplayResources.SetupDraveZoCustom : DisplayResources.SetupTacticalCustom, isRanked, gameModeCategory, GetFeatureComponent(isRanked))
        { }

        public MatchSetupCustomPageViewModel(string pageName, bool isRanked, GameModeCategory gameModeCategory, string featureComponentId)
            : base(pageName, isRanked, gameModeCategory, featureComponentId)
        {
        }
        #endregion //Constructors


        #region Properties


        /// <summary>
        /// Custom setup pages open without sign-in; the high-volume subclass overrides this.
        /// </summary>
        protected override bool RequiresAuthentication => false;

        #endregion //Properties


        #region Methods

        private static string GetFeatureComponent(bool isRanked)
        {
            // Ranked pages use the ranked custom-match feature component; unranked ones use the
            // basic one.
            return isRanked ? "SetupRankedCustomMatch" : "BasicFeature";
        }

        public override void PageUnloaded()
        {
            // Pruning is sent through UiThread, and is requested before the base unload runs.
            UiThread.Invoke(RemoveEmptyRoles);
            base.PageUnloaded();
        }

        private void RemoveEmptyRoles()
        {
            foreach (var gameModeViewModel in AvailableGameModes)
            {
                // When IsCustomOrHighVolume is false, no mode is pruned.
                if (IsCustomOrHighVolume)
                    gameModeViewModel.RemoveEmptyRoles();
            }
        }

        #endregion //Methods
    }
}
