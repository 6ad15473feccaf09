/*
 * Coordinates the desktop app's pages and how it moves between them. The constructor connects the
 * receipt printer and EMV reader from the computer settings and logs into the web API. It then
 * shows the main menu at once and builds the other pages on a thread-pool work item. Navigation
 * goes through ChangePageByTypeCommand: CanChangePageByType checks the license feature from
 * GetFeatureFor and whether the page exists, ChangePageByType finds or adds the page, and
 * ChangePageViewModel switches to it and disposes the old page when asked. Shortcut commands
 * forward to the Play page's match commands, and a password prompt sets the support flag that
 * other components query through the event hub.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using PelbeNo.Windows;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.EventArguments;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Extensions;
using TalroDor.Common.Services;
using TalroDor.Desktop.ViewModels.EventArguments;
using TalroDor.Desktop.ViewModels.Helpers;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Desktop.ViewModels.Mobile.Services;
using TalroDor.Desktop.ViewModels.Printers;
using TalroDor.Web.Data.Client;

namespace TalroDor.Desktop.ViewModels
{
	public class IceApplicationViewModel : ApplicationViewModel<IceApplicationViewModel, IIcePageViewModel>
	{
		/// <summary>
		/// Order matters here: the event hub subscriptions and the license checks use fields whose
		/// initializers have already run, and CreateCommands must run before InitializePages
		/// because the pages built there receive ChangePageByTypeCommand.
		/// </summary>
		public IceApplicationViewModel()
		{
			AlternateWindowHelper.Register(this);

			_webApiService = Container.GetObject<IWebApiService>();
			_eventHub.Subscribe<ShowPasswordEventArgs>(OnShowPassword);
			_eventHub.Subscribe<SupportEnabledRequestEventArgs>(OnSupportEnabledRequest);

			// The null-conditional passes a null printer name or reader address when no computer
			// settings are returned.
			ReceiptPrinterHelper.ConnectPrinter(LicenseProvider.GetComputerSettings()?.ConnectedPrinterName);
			EmvHelper.ConnectEmvReader(LicenseProvider.GetComputerSettings()?.ConnectedEmvReaderAddress);

			// Both flags are read once at construction. Their setters also raise a change for
			// AreMultiplePlayPagesAvailable.
			IsAutomatedIceEnabled = LicenseProvider.IsFeatureEnabled("AutomatedIce");
			IsTestFeatureEnabled = LicenseProvider.IsFeatureEnabled("TestFeature");

			CreateCommands();
			// Runs before InitializePages because the background page setup reads
			// IsTalroDorExtremeUser, which this call sets, to decide whether to build the mission
			// and show card pages.
			LoginWebApiService();
			InitializePages();
		}

		public ICommand ChangePageByTypeCommand
		{
			get { return GetValue(c => c.ChangePageByTypeCommand); }
			set { SetValue(c => c.ChangePageByTypeCommand, value); }
		}

#region Shortcut Commands

		public ICommand ShortcutPlayCommand
		{
			get { return GetValue(c => c.ShortcutPlayCommand); }
			set { SetValue(c => c.ShortcutPlayCommand, value); }
		}

		public ICommand ShortcutStopCommand
		{
			get { return GetValue(c => c.ShortcutStopCommand); }
			set { SetValue(c => c.ShortcutStopCommand, value); }
		}

		public ICommand ShortcutLoadCommand
		{
			get { return GetValue(c => c.ShortcutLoadCommand); }
			set { SetValue(c => c.ShortcutLoadCommand, value); }
		}

#endregion

		public OptionsPageViewModel OptionsPage
		{
			get { return GetValue(c => c.OptionsPage); }
			set { SetValue(c => c.OptionsPage, value); }
		}

		public MainMenuPageViewModel MainMenuPage
		{
			get { return GetValue(c => c.MainMenuPage); }
			set { SetValue(c => c.MainMenuPage, value); }
		}

		public ArmoryPageViewModel ArmoryPage
		{
			get { return GetValue(c => c.ArmoryPage); }
			set { SetValue(c => c.ArmoryPage, value); }
		}

		public ShowsPageViewModel ShowsPage
		{
			get { return GetValue(c => c.ShowsPage); }
			set { SetValue(c => c.ShowsPage, value); }
		}

		public PlayPageViewModel PlayPage
		{
			get { return GetValue(c => c.PlayPage); }
			set { SetValue(c => c.PlayPage, value); }
		}

		public AutomatedPlayPageViewModel AutomatedPlayPage
		{
			get { return GetValue(c => c.AutomatedPlayPage); }
			set { SetValue(c => c.AutomatedPlayPage, value); }
		}

		public BattleQuestPlayPageViewModel BattleQuestPlayPage
		{
			get { return GetValue(c => c.BattleQuestPlayPage); }
			set { SetValue(c => c.BattleQuestPlayPage, value); }
		}

		public EquipmentAssignmentPageViewModel EquipmentAssignmentPage
		{
			get { return GetValue(c => c.EquipmentAssignmentPage); }
			set { SetValue(c => c.EquipmentAssignmentPage, value); }
		}

		public PointOfSalesBankViewModel BankPage
		{
			get { return GetValue(c => c.BankPage); }
			set { SetValue(c => c.BankPage, value); }
		}

		public PointOfSalesPageViewModel PosPage
		{
			get { return GetValue(c => c.PosPage); }
			set { SetValue(c => c.PosPage, value); }
		}

		public MissionCardsPageViewModel MissionCardsPage
		{
			get { return GetValue(c => c.MissionCardsPage); }
			set { SetValue(c => c.MissionCardsPage, value); }
		}

		public ShowCardsPageViewModel ShowCardsPage
		{
			get { return GetValue(c => c.ShowCardsPage); }
			set { SetValue(c => c.ShowCardsPage, value); }
		}

		public NotificationsViewModel NotificationsViewModel
		{
			get { return GetValue(c => c.NotificationsViewModel); }
			set { SetValue(c => c.NotificationsViewModel, value); }
		}
		
		public AuthenticationPageViewModel AuthenticationPageViewModel
		{
			get { return GetValue(c => c.AuthenticationPageViewModel); }
			set { SetValue(c => c.AuthenticationPageViewModel, value); }
		}

		public bool IsTalroDorExtremeUser
		{
			get { return GetValue(c => c.IsTalroDorExtremeUser); }
			set { SetValue(c => c.IsTalroDorExtremeUser, value); }
		}

		public bool IsAutomatedIceEnabled
		{
			get { return GetValue(c => c.IsAutomatedIceEnabled); }
			set { SetValue(c => c.IsAutomatedIceEnabled, value, c => c.AreMultiplePlayPagesAvailable); }
		}

		public bool IsTestFeatureEnabled
		{
			get => GetValue(c => c.IsTestFeatureEnabled);
			set => SetValue(c => c.IsTestFeatureEnabled, value, c => c.AreMultiplePlayPagesAvailable);
		}

		/// <summary>
		/// True when either flag is set; for example, a non-extreme user with TestFeature disabled
		/// gets false.
		/// </summary>
		public bool AreMultiplePlayPagesAvailable => IsTalroDorExtremeUser || IsTestFeatureEnabled;

		public static bool IsInTestMode => false; 

		/// <summary>
		/// These computed flags have no setters. ChangePageViewModel raises their change
		/// notifications after every page switch, except CanAddAlternateWindow, which it does not
		/// notify.
		/// </summary>
		public bool PlayScreenVisible => CurrentPageViewModel == PlayPage;
		public bool EquipmentAssignmentScreenVisible => CurrentPageViewModel == EquipmentAssignmentPage;
		public bool OptionsScreenVisible => CurrentPageViewModel == OptionsPage;
		public bool BattleQuestPlayScreenVisible => CurrentPageViewModel == BattleQuestPlayPage;
		public bool HideHeaderAndFooter => CurrentPageViewModel is MatchStandardPageViewModel || CurrentPageViewModel is TargetScorePageViewModel;
		/// <summary>
		/// Off the Play page this is always true; on the Play page, with two alternate windows
		/// already open, it is false.
		/// </summary>
		public bool CanAddAlternateWindow => !(CurrentPageViewModel is PlayPageViewModel) || AlternateWindowHelper.OpenAlternateWindowCount < 2;

		public ICommand CancelPasswordCommand
		{
			get { return GetValue(c => c.CancelPasswordCommand); }
			set { SetValue(c => c.CancelPasswordCommand, value); }
		}

		public ICommand AcceptPasswordCommand
		{
			get { return GetValue(c => c.AcceptPasswordCommand); }
			set { SetValue(c => c.AcceptPasswordCommand, value); }
		}

		public bool ShowPasswordPrompt
		{
			get { return GetValue(c => c.ShowPasswordPrompt); }
			set { SetValue(c => c.ShowPasswordPrompt, value); }
		}

		public string Password
		{
			get { return GetValue(c => c.Password); }
			set { SetValue(c => c.Password, value); }
		}

		public bool IsSupportEnabled
		{
			get { return GetValue(c => c.IsSupportEnabled); }
			set { SetValue(c => c.IsSupportEnabled, value); }
		}

		/// <summary>
		/// Each shortcut command ignores its parameter and runs the matching Shortcut method.
		/// </summary>
		private void CreateCommands()
		{
			ChangePageByTypeCommand = new RelayCommand<IcePageType>(ChangePageByType, CanChangePageByType);
			CancelPasswordCommand = new RelayCommand(CancelPassword);
			AcceptPasswordCommand = new RelayCommand(AcceptPassword);
			ShortcutPlayCommand = new RelayCommand(_ => ShortcutPlay());
			ShortcutStopCommand = new RelayCommand(_ => ShortcutStop());
			ShortcutLoadCommand = new RelayCommand(_ => ShortcutLoad());
		}

		private void ShortcutPlay()
		{
			var command = PlayPage?.LoadedMatch?.StartMatchCommand;
			ExecutePlayPageCommand(command);
		}

		private void ShortcutStop()
		{
			var command = PlayPage?.LoadedMatch?.StopMatchCommand;
			ExecutePlayPageCommand(command);
		}

		private void ShortcutLoad()
		{
			var command = PlayPage?.SelectedMatchSetupViewModel?.LoadMatchCommand;
			ExecutePlayPageCommand(command);
		}

		/// <summary>
		/// A shortcut runs only when the command exists, a Play or match page is current, and the
		/// command can execute. Otherwise the key press does nothing.
		/// </summary>
		private void ExecutePlayPageCommand(ICommand command)
		{
			if (command == null) return;
			if (!(CurrentPageViewModel is PlayPageViewModel) &&
			    !(CurrentPageViewModel is MatchStandardPageViewModel) &&
			    !(CurrentPageViewModel is MatchHighVolumePageViewModel)) return;
			if (!command.CanExecute(null)) return;

			command.Execute(null);
			// Raised after execution so that bound buttons re-query CanExecute, since starting or
			// stopping a match changes which commands are available.
			RelayCommand.FireCanExecuteChanged();
		}

		/// <summary>
		/// A wrong entry sets IsSupportEnabled back to false, even if it was true, and leaves the
		/// prompt open for another try. The typed text is cleared in both cases.
		/// </summary>
		private void AcceptPassword(object obj)
		{
			IsSupportEnabled = Password == SupportPassword;
			if (IsSupportEnabled)
			{
				ShowPasswordPrompt = false;
			}

			Password = string.Empty;
		}

		private void CancelPassword(object obj)
		{
			ShowPasswordPrompt = false;
		}

		/// <summary>
		/// Only the main menu exists and is shown when the constructor returns. Until the work item
		/// finishes, the other page properties are null, so CanChangePageByType reports those pages
		/// as unavailable.
		/// </summary>
		private void InitializePages()
		{
			MainMenuPage = new MainMenuPageViewModel();
			Add(MainMenuPage);
			ChangePageViewModel(MainMenuPage);

			ThreadPool.QueueUserWorkItem(c =>
			{
				OptionsPage = new OptionsPageViewModel();
				ArmoryPage = new ArmoryPageViewModel();
				ShowsPage = new ShowsPageViewModel();
				PlayPage = new PlayPageViewModel(ChangePageByTypeCommand);

				if(LicenseProvider.IsFeatureEnabled(nameof(EquipmentAssignmentPageViewModel)))
				{
					EquipmentAssignmentPage = new EquipmentAssignmentPageViewModel(ChangePageByTypeCommand);
				}

				if(LicenseProvider.IsFeatureEnabled(GetFeatureFor(IcePageType.BattleQuest)))
					BattleQuestPlayPage = new BattleQuestPlayPageViewModel(ChangePageByTypeCommand);
				// When there is no automated play page, a NullMobilePushService is registered in
				// the container in its place.
				if (AutomatedPlayPage == null)
					Container.SetObject(new NullMobilePushService());

				if (LicenseProvider.IsFeatureEnabled("PointOfSales"))
				{
					BankPage = new PointOfSalesBankViewModel();
					PosPage = new PointOfSalesPageViewModel();
				}

				// Depends on LoginWebApiService having already set IsTalroDorExtremeUser.
				if (IsTalroDorExtremeUser)
				{
					MissionCardsPage = new MissionCardsPageViewModel();
					ShowCardsPage = new ShowCardsPageViewModel();
				}

				NotificationsViewModel = new NotificationsViewModel();
				AuthenticationPageViewModel = new AuthenticationPageViewModel();
				_matchUploadServiceViewModel = new MatchUploadServiceViewModel(60);

				// Only these four pages are added up front. The rest are added to PageViewModels
				// by ChangePageByType the first time the user navigates to them.
				Add(OptionsPage);
				Add(ArmoryPage);
				Add(ShowsPage);
				Add(PlayPage);
			});
		}

		/// <summary>
		/// The credentials and the customer both come from the license provider. The customer's
		/// AlienModeEnabled picks the display resource type, and its facility id decides the
		/// extreme-user flag.
		/// </summary>
		private void LoginWebApiService()
		{
			var creds = LicenseProvider.GetCredentials();
			_webApiService.Login(creds.Username, creds.Password);

			var id = LicenseProvider.GetCustomer().FacilityId;

			DynamicResourceManager.DisplayResourceType = LicenseProvider.GetCustomer().AlienModeEnabled
				? DisplayResourceType.Alien
				: DisplayResourceType.Standard;

			IsTalroDorExtremeUser = id.IsTalrodorExtremeFacility();
		}

		/// <summary>
		/// A page already in PageViewModels is reused. Otherwise Help, PointOfSalesLogin and the
		/// two session management pages are created fresh, and the other types take their prebuilt
		/// property. MainMenu and Options are not in the switch, so they must already be in the
		/// list, or the default case throws ArgumentOutOfRangeException.
		/// </summary>
		private void ChangePageByType(IcePageType type)
		{
			IIcePageViewModel viewModel = PageViewModels.FirstOrDefault(x => x.PageType == type);

			if (viewModel == null)
			{
				switch (type)
				{
					case IcePageType.Play:
						viewModel = PlayPage;
						break;
					case IcePageType.Armory:
						viewModel = ArmoryPage;
						break;
					case IcePageType.EquipmentAssignment:
						viewModel = EquipmentAssignmentPage;
						break;
					case IcePageType.Help:
						viewModel = new HelpPageViewModel();
						break;
					case IcePageType.PointOfSales:
						viewModel = PosPage;
						break;
					case IcePageType.PointOfSalesLogin:
						viewModel = new PointOfSalesLoginPageViewModel();
						break;
					case IcePageType.PointOfSalesBank:
						viewModel = BankPage;
						break;
					case IcePageType.SessionManagement:
						viewModel = new SessionManagementPageViewModel();
						break;
					case IcePageType.SessionManagementUnranked:
						viewModel = new SessionManagementUnrankedPageViewModel();
						break;
					case IcePageType.Shows:
						viewModel = ShowsPage;
						break;
					case IcePageType.AutomatedPlay:
						viewModel = AutomatedPlayPage;
						break;
					case IcePageType.BattleQuest:
						viewModel = BattleQuestPlayPage;
						break;
					case IcePageType.MissionCards:
						viewModel = MissionCardsPage;
						break;
					case IcePageType.ShowCards:
						viewModel = ShowCardsPage;
						break;
					default:
						throw new ArgumentOutOfRangeException(nameof(type));
				}

				Add(viewModel);
			}

			ChangePageViewModel(viewModel);
		}

		/// <summary>
		/// A type is available when it is not None, is not the current page, and its license
		/// feature is enabled. For example, choosing Shows from the Play page needs the "Shows"
		/// feature and a built ShowsPage. Types without a case, such as Help, are available once
		/// the license check passes.
		/// </summary>
		private bool CanChangePageByType(IcePageType type)
		{
			bool enabled = type != IcePageType.None && CurrentPageViewModel?.PageType != type &&
			               LicenseProvider.IsFeatureEnabled(GetFeatureFor(type));
			if (!enabled) return false;

			switch (type)
			{
				case IcePageType.Play:
					return PlayPage != null;
				case IcePageType.Armory:
					return ArmoryPage != null;
				case IcePageType.Options:
					return OptionsPage != null;
				case IcePageType.EquipmentAssignment:
					return EquipmentAssignmentPage != null;
				case IcePageType.Shows:
					return ShowsPage != null;
				case IcePageType.PointOfSales:
				case IcePageType.PointOfSalesLogin:
					return PosPage != null;
				case IcePageType.PointOfSalesBank:
					return BankPage != null;
				case IcePageType.AutomatedPlay:
					return AutomatedPlayPage != null;
				case IcePageType.MissionCards:
					return MissionCardsPage != null;
				case IcePageType.ShowCards:
					return ShowCardsPage != null;
				case IcePageType.BattleQuest:
				// GrandStand depends on the BattleQuest page being built, but it falls to the
				// "BasicFeature" license in GetFeatureFor.
				case IcePageType.GrandStand:
					return BattleQuestPlayPage != null;
			}

			return true;
		}

		/// <summary>
		/// Maps a page type to the license feature name that gates it. Every type not listed,
		/// including Play, Armory, Options, MainMenu, Help and GrandStand, maps to "BasicFeature".
		/// </summary>
		private string GetFeatureFor(IcePageType icePageType)
		{
			switch (icePageType)
			{
				case IcePageType.SessionManagement:
					return nameof(SessionManagementPageViewModel);
				case IcePageType.SessionManagementUnranked:
					return nameof(SessionManagementUnrankedPageViewModel);
				case IcePageType.EquipmentAssignment:
					return nameof(EquipmentAssignmentPageViewModel);
				case IcePageType.PointOfSales:
				case IcePageType.PointOfSalesLogin:
				case IcePageType.PointOfSalesBank:
					return "PointOfSales";
				case IcePageType.Shows:
					return "Shows";
				case IcePageType.AutomatedPlay:
					return "AutomatedIce";
				case IcePageType.BattleQuest:
					return "TestFeature";
				default:
					return "BasicFeature";
			}
		}

		protected override void ChangePageViewModel(IIcePageViewModel viewModel)
		{

			// The previous page is captured before the base switch so it can be compared with and
			// disposed after the new page becomes current.
			var previousPageVm = CurrentPageViewModel;
			base.ChangePageViewModel(viewModel);

			// Nothing is disposed when the same page is selected again. A removed page is built
			// fresh by ChangePageByType the next time its type is requested.
			if (previousPageVm != null && previousPageVm != CurrentPageViewModel && previousPageVm.DisposeOnUnload)
			{
				PageViewModels.Remove(previousPageVm);
				previousPageVm.Dispose();
			}

			OnPropertyChanged(c => c.PlayScreenVisible);
			OnPropertyChanged(c => c.EquipmentAssignmentScreenVisible);
			OnPropertyChanged(c => c.OptionsScreenVisible);
			OnPropertyChanged(c => c.BattleQuestPlayScreenVisible);
			OnPropertyChanged(c => c.HideHeaderAndFooter);

			// Entering Play trims alternate windows to two, matching the limit that
			// CanAddAlternateWindow enforces on that page.
			if(viewModel is PlayPageViewModel)
			{
				AlternateWindowHelper.CloseAllButTwoWindows();
			}

			AlternateWindowHelper.Instance.UpdateAlternateWindows();
		}

		/// <summary>
		/// No page and no type means return to the main menu. A sub-page request opens Options,
		/// except when Options or a match page is already showing. A bare type goes through
		/// ChangePageByType, and anything else goes to the base handler.
		/// </summary>
		protected override void NavigationEvent(PageNavigationEventArgs args)
		{
			if (args.Page == null && args.IcePageType == IcePageType.None)
				ChangePageByType(IcePageType.MainMenu);
			else if (args.Page is IIceSubPageViewModel)
			{
				if (CurrentPageViewModel is OptionsPageViewModel) return;

				if (CurrentPageViewModel is MatchStandardPageViewModel ||
				    CurrentPageViewModel is MatchHighVolumePageViewModel) return;

				ChangePageViewModel(OptionsPage);
			}
			else if (args.IcePageType != IcePageType.None)
				ChangePageByType(args.IcePageType);
			else
				base.NavigationEvent(args);
		}

		/// <summary>
		/// Disposes every page still in PageViewModels. Pages removed in ChangePageViewModel were
		/// already disposed there.
		/// </summary>
		protected override void OnClosed()
		{
			base.OnClosed();
			foreach (IIcePageViewModel pageViewModel in PageViewModels)
			{
				pageViewModel.Dispose();
			}
			AlternateWindowHelper.CloseAllWindows();
		}

		/// <summary>
		/// The answer is written into the request arguments, so the publisher reads
		/// IsSupportEnabled from them after publishing.
		/// </summary>
		private void OnSupportEnabledRequest(SupportEnabledRequestEventArgs obj)
		{
			obj.IsSupportEnabled = IsSupportEnabled;
		}

		private void OnShowPassword(ShowPasswordEventArgs obj)
		{
			// The prompt opens only from the main menu. A request from any other page hides it.
			ShowPasswordPrompt = CurrentPageViewModel == MainMenuPage;
		}

		private readonly IWebApiService _webApiService;
		/// <summary>
		/// Static and resolved when the type is first used, so all instances share it and it is
		/// ready before any constructor runs.
		/// </summary>
		private static readonly ILicenseProvider LicenseProvider = Container.GetObject<ILicenseProvider>();
		private MatchUploadServiceViewModel _matchUploadServiceViewModel;
		/// <summary>
		/// Field initializers run before the constructor body, so the hub is available for the
		/// subscriptions made there.
		/// </summary>
		private readonly IEventHub _eventHub = Container.GetObject<IEventHub>();
		/// <summary>
		/// AcceptPassword compares the entered text against this value with ordinal string
		/// equality.
		/// </summary>
		private const string SupportPassword = "<support-password>";
	}
}
