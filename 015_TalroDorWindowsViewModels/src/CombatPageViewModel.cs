/*
 * Base view model for licensed combat pages. At construction it wires services from the container
 * or from the caller, and it reads the display resource type once. It starts with disabled
 * commands and no zoom. Page visibility is tied to whether the license enables the page's feature
 * id, and it is recomputed at construction and after each license-update event. Dispose removes
 * that event subscription.
 */
using System;
using System.Windows.Input;
using TalroDor.Common.Extensions;
using TalroDor.Common.Services;
using TalroDor.Windows.ViewModels.Enums;
using TalroDor.Common.Enums;
using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using TalroDor.Data.Services;
using TalroDor.Common.EventArguments;

namespace TalroDor.Windows.ViewModels
{
    /// <summary>
    /// The constraint requires the type argument to be the subclass itself, as
    /// AuthenticatedPageViewModel&lt;T&gt; does.
    /// </summary>
    public abstract class CombatPageViewModel<TPageViewModel> : PageViewModel<TPageViewModel>, TalroDorPageViewModel
        where TPageViewModel : CombatPageViewModel<TPageViewModel>
    {
        #region Constants
        protected const string BroadcastAddress = "000000000000FFFF";
        #endregion

        #region Additional Declarations

        /// <summary>
        /// Assigned once in the full constructor. It is used for visibility checks and for customer
        /// lookups.
        /// </summary>
        protected readonly ILicenseProvider LicenseProvider;

        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Resolves the event hub, the system information service and the license provider from the
        /// shared container, then forwards to the full constructor. That constructor lets callers
        /// supply these services directly.
        /// </summary>
        protected CombatPageViewModel(string pageName, string category, string featureComponentId) 
            : this(pageName, category, Container.GetObject<IEventHub>(), Container.GetObject<ISystemInformationService>(), featureComponentId, Container.GetObject<ILicenseProvider>())
        {
            
        }
        protected CombatPageViewModel(string pageName, string category, IEventHub eventHub, ISystemInformationService systemInformationService, string featureComponentId, ILicenseProvider licenseProvider)
            : base(pageName, category)
        {
            EventHub = eventHub;
            FeatureComponentId = featureComponentId;
            LicenseProvider = licenseProvider;
            SystemInformationService = systemInformationService;

            // Read once here and copied to DynamicResourceManager. The property setter does not
            // forward later changes to the manager.
            var systemInformation = SystemInformationService.GetSystemInformation();
            DisplayResourceType = systemInformation.DisplayResourceType;
            DynamicResourceManager.DisplayResourceType = DisplayResourceType;
            
            // Commands start as disabled placeholders. Subclasses replace them through the
            // protected setters.
            PlayCommand = RelayCommand.DisabledCommand;
            StopCommand = RelayCommand.DisabledCommand;
            ChangeViewCommand = RelayCommand.DisabledCommand;
            AlterZoomCommand = RelayCommand.DisabledCommand;
            ZoomEnabled = false;
            // Zoom starts off, with a factor of 1.
            ZoomLevel = 1;

            DisplayVerticalToggle = false;

            StatusBarViewModel = new StandardStatusBarViewModel();

            // This has to come after LicenseProvider and FeatureComponentId are assigned above,
            // because it queries the provider with that id.
            UpdateIsVisible();

            // The handler recomputes visibility after each license update. Dispose removes the
            // subscription when disposing is true.
            EventHub.Subscribe<LoginSuccessfulLicenseUpdated>(OnLoginSuccessfulLicenseUpdated);
        }

        #endregion

        #region  Public Properties

        public string FeatureComponentId { get; private set; }

        public bool IsVisible
        {
            get { return GetValue(c => IsVisible); }
            set { SetValue(c => c.IsVisible, value); }
        }

        public BaseStatusBarViewModel StatusBarViewModel
        {
            get { return GetValue(c => StatusBarViewModel); }
            protected set { SetValue(c => c.StatusBarViewModel, value); }
        }

        public Views CurrentView
        {
            get { return GetValue(c => CurrentView); }
            private set { SetValue(c => c.CurrentView, value); }
        }

        public ICommand PlayCommand
        {
            get { return GetValue(c => PlayCommand); }
            protected set { SetValue(c => c.PlayCommand, value); }
        }

        public ICommand StopCommand
        {
            get { return GetValue(c => StopCommand); }
            protected set { SetValue(c => c.StopCommand, value); }
        }

        public ICommand ChangeViewCommand
        {
            get { return GetValue(c => ChangeViewCommand); }
            protected set { SetValue(c => c.ChangeViewCommand, value); }
        }

        public ICommand AlterZoomCommand
        {
            get { return GetValue(c => AlterZoomCommand); }
            protected set { SetValue(c => c.AlterZoomCommand, value); }
        }

        public double ZoomLevel
        {
            get { return GetValue(c => ZoomLevel); }
            set { SetValue(c => c.ZoomLevel, value); }
        }

        public bool ZoomEnabled
        {
            get { return GetValue(c => ZoomEnabled); }
            protected set { SetValue(c => c.ZoomEnabled, value); }
        }

        public virtual bool VerticalToggle
        {
            get { return GetValue(c => VerticalToggle); }
            set { SetValue(c => c.VerticalToggle, value); }
        }

        public bool DisplayVerticalToggle
        {
            get { return GetValue(c => DisplayVerticalToggle); }
            set { SetValue(c => c.DisplayVerticalToggle, value); }
        }

        public bool CanPrint
        {
            get { return GetValue(c => CanPrint); }
            set { SetValue(c => c.CanPrint, value); }
        }

        public DisplayResourceType DisplayResourceType
        {
            get { return GetValue(c => DisplayResourceType); }
            set { SetValue(c => c.DisplayResourceType, value); }
        }

        #endregion

        #region Protected Properties

        protected IEventHub EventHub { get; private set; }
        protected ISystemInformationService SystemInformationService { get; private set; }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Virtual so that subclasses can react to a view change. The base version only records the
        /// new view.
        /// </summary>
        protected virtual void ChangeView(Views view)
        {
            CurrentView = view;
        }

        protected virtual void OnLoginSuccessfulLicenseUpdated(LoginSuccessfulLicenseUpdated args)
        {
            UpdateIsVisible();
        }

        /// <summary>
        /// Sets visibility from the license for this page's feature id. It runs from the
        /// constructor and from the license-update handler.
        /// </summary>
        private void UpdateIsVisible()
        {
            IsVisible = LicenseProvider.IsFeatureEnabled(FeatureComponentId);
        }

        protected Guid GetFacilityId()
        {
            // Asks the provider for the customer on every call. Nothing is cached here.
            return LicenseProvider.GetCustomer().FacilityId;
        }

        protected string GetFacilityName()
        {
            // The fallback name applies only when the customer's name is null. An empty name is
            // returned unchanged.
            return LicenseProvider.GetCustomer().Name ?? "Unknown Location";
        }

        protected override void Dispose(bool disposing)
        {
            // The lock serialises concurrent calls. The Disposed check makes a repeated call
            // return early once the flag is set.
            lock (this)
            {
                if (Disposed)
                    return;

                if (disposing)
                {
                    // Unsubscribing stops the hub from calling back into this page. It happens
                    // only on the explicit-dispose path.
                    EventHub.Unsubscribe<LoginSuccessfulLicenseUpdated>(OnLoginSuccessfulLicenseUpdated);
                }

                // Runs inside the same lock, so the base cleanup cannot overlap another Dispose
                // call on this instance.
                base.Dispose(disposing);
            }
        }

        #endregion

    }
}
