/*
 * Abstract base for sub-pages shown inside a page's menu. The constructor resolves the event hub,
 * license provider and web API service from Container. The IPageViewModel members return fixed
 * values: no page name or category, and always shown in the menu. The only loaded state is
 * IsPageLoaded, set by PageLoaded and cleared by PageUnloaded. Each subclass must supply
 * DisplayName and can override DisplayIcon, which defaults to MenuDisplayIcon.None.
 */
using System;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Services;
using TalroDor.Desktop.ViewModels.Interfaces;
using TalroDor.Web.Data.Client;

namespace TalroDor.Desktop.ViewModels;

public abstract class IceSubPageViewModel<TViewModel> : BaseViewModel<TViewModel>, IIceSubPageViewModel, IPageViewModel where TViewModel : IceSubPageViewModel<TViewModel>
{
	#region Constructors

	protected IceSubPageViewModel()
	{
		EventHub = Container.GetObject<IEventHub>();
		LicenseProvider = Container.GetObject<ILicenseProvider>();
		WebApiService = Container.GetObject<IWebApiService>();
	}

	#endregion

	#region Properties

	public ICommand ChangeSubPageCommand { get; set; }

	public virtual MenuDisplayIcon DisplayIcon => MenuDisplayIcon.None;
	public abstract string DisplayName { get; }
	protected IEventHub EventHub { get; set; }
	protected ILicenseProvider LicenseProvider { get; set; }
	protected IWebApiService WebApiService { get; set; }

	#endregion

	#region IIceSubPageViewModel Implementation

	public string PageName => null;

	public string PageCategory => null;

	public bool ShowInMenu => true;

	public bool IsPageLoaded
	{
		get => GetValue(c => c.IsPageLoaded);
		set => SetValue(c => c.IsPageLoaded, value);
	}

	public int Order
	{
		get => GetValue(c => c.Order);
		set => SetValue(c => c.Order, value);
	}

	/// <summary>
	/// Overrides should call the base method, or IsPageLoaded stays false.
	/// </summary>
	public virtual void PageLoaded()
	{
		IsPageLoaded = true;
	}

	public virtual void PageUnloaded()
	{
		IsPageLoaded = false;
	}

	#endregion

	#region Methods

	protected string GetFacilityName()
	{
		return LicenseProvider.GetCustomer().Name ?? "Unknown Location";
	}

	protected Guid GetFacilityId()
	{
		// Returns the licensed customer's FacilityId, as in the full-page base.
		return LicenseProvider.GetCustomer().FacilityId;
	}
	
	#endregion
}
