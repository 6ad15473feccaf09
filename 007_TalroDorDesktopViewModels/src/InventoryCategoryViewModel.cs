/*
 * Wraps one inventory category for a filter list. The constructor copies the category's fields and
 * takes the shared filter command, and it fixes IsVisible once from the category type.
 */
using System;
using System.Windows.Input;
using PelbeNo.Windows.ViewModels;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.Models;
namespace TalroDor.Desktop.ViewModels;

public class InventoryCategoryViewModel : BaseViewModel<InventoryCategoryViewModel>
{
	public InventoryCategoryViewModel(TalroDor.Data.InventoryCategory category, ICommand filterCategoryCommand)
	{
		this.Id = category.Id;
		CompanyId = category.CompanyId;
		Name = category.Name;
		FilterCategoryCommand = filterCategoryCommand;
		this.Type = category.Type;
		// Custom and NonInventoried categories are hidden. Because IsVisible has no setter, a
		// later change to Type does not update it.
		IsVisible = Type != InventoryCategoryType.Custom && Type != InventoryCategoryType.NonInventoried;
	}

	public Guid Id { get; set; }
	public Guid CompanyId { get; set; }
	public string Name { get; set; }
	public InventoryCategoryType Type { get; set; }
	public bool IsVisible { get; }

	public ICommand FilterCategoryCommand
	{
		get => GetValue(c => c.FilterCategoryCommand);
		set => SetValue(c => c.FilterCategoryCommand, value);
	}

	/// <summary>
	/// Raised through SetValue so the view can show which filter is active.
	/// </summary>
	public bool IsSelected
	{
		get => GetValue(c => c.IsSelected);
		set => SetValue(c => c.IsSelected, value);
	}
}
