using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// The View-Model for Setting up to play High Volume missions
    /// </summary>
    public class MatchSetupHighVolumePageViewModel : MatchSetupCustomPageViewModel
    {
        #region Constructors

        /// <summary>
        /// Always ranked and HighVolume, so this page passes its own name and feature component
        /// rather than the ones chosen from isRanked and category.
        /// </summary>
        public MatchSetupHighVolumePageViewModel()
            : base(DisplayResources.SetupApocalypseMissions, true, GameModeCategory.HighVolume, "HighVolumeFeature")
        {
            SetStatusDuringLoad = false;
        }
        #endregion //Constructors


        #region Properties
        /// <summary>
        /// Returns false so the OfflineAccess is not enabled within this view-model
        /// </summary>
        protected override bool EnableOfflineAccess => false;

        /// <summary>
        /// Requires sign-in, unlike the custom page it derives from.
        /// </summary>
        protected override bool RequiresAuthentication => true;


        #endregion
        
        #region Methods
        /// <summary>
        /// Creates the High Volume page view model instance
        /// </summary>
        protected override IPageViewModel CreateMatchPageViewModel()
        {
            // Passes this setup page to the high-volume match screen.
            return new MatchHighVolumePageViewModel(this);
        }
        #endregion //Methods

    }
}
