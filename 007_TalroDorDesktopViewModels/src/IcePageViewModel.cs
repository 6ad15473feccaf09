/*
 * Base class for full-page view models. The constructor resolves the event hub, web API service
 * and license provider from Container, applies the default header, footer and dispose settings,
 * records the page type and then builds the main-menu command. Navigation back to the main menu is
 * a published PageNavigationEventArgs, and the command's CanExecute turns it off on the main-menu
 * page itself. Derived pages read facility details through the license provider and can override
 * SendDataRequest and CanChangePageToMainMenu.
 */
using System;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Enums;
using TalroDor.Common.Services;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Web.Data.Client;
using PageNavigationEventArgs = PelbeNo.Windows.EventArguments.PageNavigationEventArgs;

namespace TalroDor.Desktop.ViewModels;

/// <summary>
/// The self-referencing constraint lets the GetValue and SetValue lambdas use the derived type's
/// own properties.
/// </summary>
public class IcePageViewModel<TViewModel> : PageViewModel<TViewModel>, IIcePageViewModel where TViewModel : IcePageViewModel<TViewModel>
{
	public IcePageViewModel(string pageName, IcePageType pageType) : base(pageName)
	{
		this.EventHub = Container.GetObject<IEventHub>();
		WebApiService = Container.GetObject<IWebApiService>();
		LicenseProvider = Container.GetObject<ILicenseProvider>();
		// This runs before any derived constructor body, so a subclass can still override these
		// defaults after base construction.
		SetDefaults();
		PageType = pageType;
		CreateCommands();
	}

	protected IEventHub EventHub { get; private set; }
	protected IWebApiService WebApiService { get; private set; }
	protected ILicenseProvider LicenseProvider { get; }

	public ViewType HeaderViewType
	{
		get => GetValue(c => c.HeaderViewType);
		set => SetValue(c => c.HeaderViewType, value);
	}

	public ViewType FooterViewType
	{
		get => GetValue(c => c.FooterViewType);
		set => SetValue(c => c.FooterViewType, value);
	}

	public ICommand ChangePageToMainMenuCommand
	{
		get => GetValue(c => c.ChangePageToMainMenuCommand);
		set => SetValue(c => c.ChangePageToMainMenuCommand, value);
	}

	public bool DisposeOnUnload
	{
		get => GetValue(c => c.DisposeOnUnload);
		set => SetValue(c => c.DisposeOnUnload, value);
	}

	public IcePageType PageType
	{
		get => GetValue(c => c.PageType);
		set => SetValue(c => c.PageType, value);
	}

	/// <summary>
	/// Empty hook; derived pages override it to fetch their data.
	/// </summary>
	public virtual void SendDataRequest()
	{

	}

	#region Methods

	protected string GetFacilityName()
	{
		// Falls back to "Unknown Location" only when the customer's Name is null. An empty name is
		// returned as is.
		return LicenseProvider.GetCustomer().Name ?? "Unknown Location";
	}

	protected Guid GetFacilityId()
	{
		return LicenseProvider.GetCustomer().FacilityId;
	}

	private void CreateCommands()
	{
		ChangePageToMainMenuCommand = new RelayCommand(p => ChangePageToMainMenu(), p => CanChangePageToMainMenu());
	}

	protected virtual bool CanChangePageToMainMenu()
	{
		// Only a page whose type is MainMenu returns false, so the button is disabled on the menu
		// itself.
		return PageType != IcePageType.MainMenu;
	}

	protected void ChangePageToMainMenu()
	{
		// The second argument is null and the target is given only by
		// PageNavigationFunction.MainMenu; subscribers on EventHub carry out the change.
		EventHub.Publish(new PageNavigationEventArgs(this, null, PageNavigationFunction.MainMenu));
	}

	private void SetDefaults()
	{
		HeaderViewType = ViewType.Standard;
		FooterViewType = ViewType.Standard;
		DisposeOnUnload = false;
	}

	#endregion
}
