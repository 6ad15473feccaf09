/*
 * Base for quest sub-pages: it tracks whether the page is loaded through the page lifecycle hooks
 * and reads the facility id from the license provider.
 */
using System;
using TalroDor.Common.Services;
using PelbeNo.Common;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public abstract class BattleQuestBaseSubPageViewModel<T> : BaseViewModel<T> , IBattleQuestSubPage
        where T : BaseViewModel<T>
    {
        #region Methods
        
        protected bool IsPageLoaded { get; set; }

        #endregion

        #region Virtuals
        
        /// <summary>
        /// Overrides should call the base version so that IsPageLoaded stays correct.
        /// </summary>
        public virtual void PageLoaded() => IsPageLoaded = true;
        public virtual void PageUnloaded() => IsPageLoaded = false;
        public virtual void PageSelected(bool isReselect) { }
        public virtual void PageDeselected() { }

        #endregion

        #region Private Members
        
        private readonly ILicenseProvider _licenseProvider = Container.GetObject<ILicenseProvider>();

        protected Guid GetFacilityId()
        {
            // Asks the license provider for the customer on every call rather than caching the
            // result.
            return _licenseProvider.GetCustomer().FacilityId;
        }

        #endregion
    }
}
