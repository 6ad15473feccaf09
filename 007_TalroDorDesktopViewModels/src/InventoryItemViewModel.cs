/*
 * View model for one sellable line in the order screen. It is built either from a catalogue
 * inventory item or from a player's session reservation. Both public constructors chain to a
 * private one that sets the add-to-order command, allows adding to the cart and starts an empty
 * transaction list. Prices and tax settings come from the item's entry for the given facility. The
 * computed members at the end derive the auto-discount amount, the discounted price and whether
 * the sale counts as a standard reservation purchase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.ViewModels;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.Models;
using Order = TalroDor.Web.Data.Models.Order;
using Discount = TalroDor.Data.Discount;
using InventoryItem = TalroDor.Data.InventoryItem;

namespace TalroDor.Desktop.ViewModels;

public class InventoryItemViewModel : BaseViewModel<InventoryItemViewModel>
{
	private InventoryItemViewModel(ICommand addToOrderCommand)
	{
		PartiallyPaidOrderTransactions = new List<Transaction>();

		AddToOrderCommand = addToOrderCommand;
		CanAddToCart = true;
	}

	public InventoryItemViewModel(InventoryItem item, Guid facilityId, ICommand addToOrderCommand) : this(addToOrderCommand)
	{
		Id = item.Id;
		InventoryCategoryId = item.InventoryCategoryId;
		Name = item.Name;
		InventoryQuantity = item.InventoryQuantity;
		Inventoried = item.Inventoried;
		// The item must have an InventoryItemFacilities entry for facilityId, because First throws
		// when none matches. The same lookup supplies Price.
		Taxable = item.InventoryItemFacilities.First(x => x.FacilityId == facilityId).Taxable;
		AllowCustomPrice = item.AllowCustomPrice;
		// Price and CustomPrice start equal, so CustomPrice holds the base price until the user
		// edits it.
		Price = CustomPrice = item.InventoryItemFacilities.First(x => x.FacilityId == facilityId).Price;
		IsDeleted = item.IsDeleted;
		// Custom, NonInventoried and Domes categories are hidden. This reads
		// item.InventoryCategory, so that navigation must be loaded.
		IsVisible = item.InventoryCategory.Type != InventoryCategoryType.Custom
		            && item.InventoryCategory.Type != InventoryCategoryType.NonInventoried
		            && item.InventoryCategory.Type != InventoryCategoryType.Domes;
		PartiallyPaidOrderTransactions = new List<Transaction>();
	}

	public InventoryItemViewModel(FacilitySessionReservation reservation, Guid facilityId, AutoDiscountViewModel autoDiscountViewModel, Guid? membershipAutoDiscountId, ICommand addToOrderCommand) : this(addToOrderCommand)
	{
		Id = reservation.OrderItem.InventoryItemId;
		FacilitySessionReservationId = reservation.Id;
		InventoryCategoryId = reservation.OrderItem.InventoryItem.InventoryCategoryId;
		// The player's user name becomes Name and the session name becomes the custom description,
		// which NameWithCustomOrderItemDescription joins as "name - session".
		Name = reservation.Player.User.UserName;
		Description = reservation.Player.FirstLastName;
		CustomOrderItemDescription = reservation.FacilitySession.Name;
		AllowCustomPrice = reservation.OrderItem.InventoryItem.AllowCustomPrice;
		AutoDiscount = autoDiscountViewModel.AutoDiscount;
		MembershipAutoDiscountId = membershipAutoDiscountId;
		// Guid.Empty means the auto-discount is not a membership discount.
		MembershipDiscountId = autoDiscountViewModel.IsMembershipDiscount ? autoDiscountViewModel.AutoDiscount.Id : Guid.Empty;
		Taxable = reservation.OrderItem.InventoryItem.InventoryItemFacilities.First(x => x.FacilityId == facilityId).Taxable;
		var playerSessionPrice = reservation.OrderItem.InventoryItem.InventoryItemFacilities.First(x => x.FacilityId == facilityId).Price;
		// Only the first order item in a TimeExtension category counts. With no such item it adds
		// 0.
		var timeExtensionPrice = reservation.OrderItem.Order.OrderItems.FirstOrDefault(o =>
			o.InventoryItem.InventoryCategory.Type == InventoryCategoryType.TimeExtension)?.ItemPrice ?? 0.0m;
		var partiallyPaidReservationPrice = reservation.OrderItem.Order.Status == OrderStatus.PartiallyPaid ? reservation.OrderItem.DiscountAmount : 0.0m;
		// A partially paid order with DiscountAmount 12 prices the line at 12. Otherwise a session
		// price of 20 plus an extension of 5 gives 25.
		Price = CustomPrice = partiallyPaidReservationPrice > 0.0m ? partiallyPaidReservationPrice : playerSessionPrice + timeExtensionPrice;
		PlayerId = reservation.PlayerId;
		IsCurrentMember = reservation.Player.IsCurrentMember(reservation.SessionDate);
		// Both membership dates stay null unless membership charging is active. The card field
		// takes the primary card's expiration month.
		MembershipChargeDate = reservation.Player.IsMembershipChargingActive ? reservation.Player.GetLastMembershipHistoy()?.EndDate : null;
		MembershipCreditCardExpirationDate = reservation.Player.IsMembershipChargingActive ? reservation.Player.CreditCards?.FirstOrDefault(x => x.IsPrimary)?.CardExpirationMonth : null;
		// The partial-payment fields are filled whenever the order has any transactions, whatever
		// its status.
		if (reservation.OrderItem?.Order?.Transactions?.Any() == true)
		{
			PartiallyPaidOrderItemId = reservation.OrderItemId;
			PartiallyPaidOrderId = reservation.OrderItem.Order.Transactions.Any() ? reservation.OrderItem.OrderId : null;
			PartiallyPaidOrderNumber = reservation.OrderItem.Order.Transactions.Any() ? reservation.OrderItem.Order.OrderNumber : null;
			PartiallyPaidOrderTransactions = reservation.OrderItem.Order.Transactions.ToList();
		}

	}

	public Guid Id { get; set; }
	public Guid? FacilitySessionReservationId { get; set; }
	public Guid InventoryCategoryId { get; set; }
	public string Name { get; set; }
	public string Description { get; set; }
	public string CustomOrderItemDescription { get; set; }
	public string NameWithCustomOrderItemDescription => string.IsNullOrEmpty(CustomOrderItemDescription) ? Name : $"{Name} - {CustomOrderItemDescription}";
	public int InventoryQuantity { get; set; }
	public bool Inventoried { get; set; }
	public bool Taxable { get; set; }
	public bool AllowCustomPrice { get; set; }
	public bool IsDeleted { get; set; }
	public int? PlayerId { get; set; }
	public bool IsCurrentMember { get; set; }
	public bool IsNonMember => !IsCurrentMember;
	public DateTime? MembershipChargeDate { get; set; }
	public DateTime? MembershipCreditCardExpirationDate { get; set; }
	public Guid? PartiallyPaidOrderItemId { get; set; }
	public Guid? PartiallyPaidOrderId { get; set; }
	public int? PartiallyPaidOrderNumber { get; set; }
	public List<Transaction> PartiallyPaidOrderTransactions { get; set; }
	public Guid? MembershipAutoDiscountId { get; set; }
	public Guid MembershipDiscountId { get; set; }
	
	public bool IsStandardReservationPurchase => !HasAutoDiscount;

	public bool IsVisible
	{
		get => GetValue(c => c.IsVisible);
		set => SetValue(c => c.IsVisible, value);
	}

	public decimal Price { get; set; }
	public decimal CustomPrice { get; set; }
	public List<InventoryItemFacility> InventoryItemFacilities { get; set; }
	/// <summary>
	/// True only for lines built from a reservation, or after FacilitySessionReservationId is set.
	/// </summary>
	public bool IsReservation => FacilitySessionReservationId.HasValue;

	public bool CanAddToCart
	{
		get => GetValue(c => c.CanAddToCart);
		set => SetValue(c => c.CanAddToCart, value);
	}

	public ICommand AddToOrderCommand
	{
		get => GetValue(c => c.AddToOrderCommand);
		set => SetValue(c => c.AddToOrderCommand, value);
	}

	public Discount AutoDiscount { get; set; }
	/// <summary>
	/// Current members never count as having an auto-discount, even when one is attached.
	/// </summary>
	public bool HasAutoDiscount => AutoDiscount != null && AutoDiscountValue > 0.0m && !IsCurrentMember;
	public decimal PriceWithDiscount => Price - AutoDiscountValue;
	/// <summary>
	/// Fixed discounts subtract Value directly. Percentage discounts scale by Price, so 15 on a
	/// price of 40 gives 6. Any other type gives 0.
	/// </summary>
	public decimal AutoDiscountValue => AutoDiscount == null ? 0.0m : AutoDiscount.Type == DiscountType.Fixed ? (decimal)AutoDiscount.Value : AutoDiscount.Type == DiscountType.Percentage ? (decimal)AutoDiscount.Value / 100 * Price : 0.0m;
}
