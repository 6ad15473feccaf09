/*
 * View model for one line of an order, built either from an inventory item being added to a new
 * order or from a stored order item being shown again. A line carries at most one reduction at a
 * time: a discount chosen from a list, or coupons held by a CouponViewModel. Choosing a discount
 * clears the coupons, and applying coupons clears the chosen discount. Every discount in the list
 * and the coupon view model report their changes to DiscountViewModelPropertyChanged, which routes
 * them to ApplyDiscount or ApplyCoupon. Both of these end in BaseApplyDiscount, which sets
 * HasDiscount, and HasDiscount in turn decides whether another discount or coupon may be applied.
 */
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.IO.Star;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.TransferModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel;
using TalroDor.Web.Data.Models;

namespace TalroDor.Desktop.ViewModels
{
    public class OrderItemViewModel : BaseViewModel<OrderItemViewModel>, IOrderItem
    {
        #region Constructors

        /// <summary>
        /// Builds an editable line for a new order, starting at quantity 1 with price, membership
        /// and reservation details copied from the inventory item. A reservation item is created
        /// with IsEnabled false.
        /// </summary>
        public OrderItemViewModel(InventoryItemViewModel inventoryItem, Guid orderId, decimal facilityTaxPercentage,
            List<DiscountViewModel> availableDiscounts, ICommand deleteCommand, ICommand updateCreditCardCommand)
        {
            InventoryItem = inventoryItem;
            OrderId = orderId;
            InventoryItemId = inventoryItem.Id;
            InventoryCategoryId = inventoryItem.InventoryCategoryId;
            Name = inventoryItem.NameWithCustomOrderItemDescription;
            Quantity = 1;
            ItemPrice = inventoryItem.Price;
            PlayerId = inventoryItem.PlayerId;
            IsNewMember = false;
            IsCurrentMember = inventoryItem.IsCurrentMember;
            MembershipChargeDate = inventoryItem.MembershipChargeDate;
            MembershipCreditCardExpirationDate = inventoryItem.MembershipCreditCardExpirationDate;
            // A null transaction list becomes an empty list, so later code can enumerate it
            // without a null check.
            PartiallyPaidOrderTransactions = inventoryItem.PartiallyPaidOrderTransactions ?? new List<Transaction>();
            OrderItemId = inventoryItem.PartiallyPaidOrderItemId;
            FacilityTaxPercentage = facilityTaxPercentage;
            DeleteCommand = deleteCommand;
            IsEnabled = !inventoryItem.IsReservation;
            Taxable = inventoryItem.Taxable;
            FacilitySessionReservationId = inventoryItem.FacilitySessionReservationId;
            MembershipAutoDiscountId = inventoryItem.MembershipAutoDiscountId;
            DisplayCouponViewCommand = new RelayCommand(x => OnDisplayCouponViewCommand());
            DeleteActiveDiscountCommand = new RelayCommand(x => OnDeleteActiveDiscountCommand());
            DiscountViewModels = new ObservableCollection<DiscountViewModel>(availableDiscounts);
            UpdateCreditCardCommand = updateCreditCardCommand;

            // The coupon view model must exist before the auto discount is applied below, because
            // ApplyDiscount calls ClearCoupons on it first.
            CouponViewModel = new CouponViewModel(
                FacilitySessionReservationId, 
                ItemPrice, Taxable, 
                FacilityTaxPercentage);

            // The handlers are attached before the auto discount is applied, so a selection change
            // made from here on is routed back through DiscountViewModelPropertyChanged.
            CouponViewModel.PropertyChanged += DiscountViewModelPropertyChanged;

            foreach (var d in DiscountViewModels)
                d.PropertyChanged += DiscountViewModelPropertyChanged;

            // The auto discount is looked up by Id in the list of available discounts. If no entry
            // matches, FirstOrDefault gives null and ApplyDiscount runs with no discount selected.
            if (inventoryItem.AutoDiscount is not null)
                ApplyDiscount(DiscountViewModels.FirstOrDefault(x => x.Id == inventoryItem.AutoDiscount.Id));
                    
        }

        /// <summary>
        /// Rebuilds a line from a stored order item for display only. It is disabled, marked
        /// completed, and counted as taxable when any tax was allocated to it.
        /// </summary>
        public OrderItemViewModel(Guid orderId, OrderItemTransportModel orderItemTransportModel)
        {
            OrderId = orderId;
            InventoryItemId = orderItemTransportModel.OrderItem.InventoryItemId;
            Name = orderItemTransportModel.OrderItem.Name;
            Quantity = orderItemTransportModel.OrderItem.Quantity;
            ItemPrice = orderItemTransportModel.OrderItem.ItemPrice;
            IsEnabled = false;
            IsCompletedOrder = true;
            Taxable = orderItemTransportModel.OrderItem.AllocatedTax > 0;
            AllocatedTax = orderItemTransportModel.OrderItem.AllocatedTax;
            FacilitySessionReservationId = orderItemTransportModel.FacilitySessionReservationId;
            DiscountViewModels = new ObservableCollection<DiscountViewModel>();
            PartiallyPaidOrderTransactions = new List<Transaction>();

            // CouponViewModel is created only when the stored item has coupons, so it stays null
            // for an item without them.
            ICollection<OrderItemCoupon> orderItemCoupons = orderItemTransportModel?.OrderItem?.OrderItemCoupons;

            if (orderItemCoupons is not null && orderItemCoupons.Any())
            {
                // Each coupon shows the item's whole stored DiscountAmount as its redemption
                // value, not an amount of its own.
                var appliedCoupons = orderItemCoupons
                    .Select(x => x.Coupon)
                    .Select(x => new AppliedCouponViewModel(null)
                    {
                        Code = x.RedeemCode,
                        RedemptionValue = orderItemTransportModel.OrderItem.DiscountAmount
                    });

                CouponViewModel = new CouponViewModel(appliedCoupons);
                HasDiscount = true;
            }


            Discount discount = orderItemTransportModel?.OrderItem?.Discount;

            if (discount is not null)
            {
                // The stored discount is recreated as a Fixed discount whose value is the item's
                // total stored DiscountAmount. Because IsCompletedOrder is true,
                // UnroundedDiscountAmount does not multiply that value by the quantity again.
                var ctsDiscount = new TalroDor.Data.Discount()
                {
                    Id = discount.Id,
                    Name = discount.Name,
                    Value = (double)orderItemTransportModel.OrderItem.DiscountAmount,
                    Type = DiscountType.Fixed
                };

                SelectedDiscountViewModel = new DiscountViewModel(ctsDiscount, null);
                HasDiscount = true;
            }
        }

        #endregion

        #region Properties

        public InventoryItemViewModel InventoryItem { get; set; }

        public ObservableCollection<DiscountViewModel> DiscountViewModels
        {
            get => GetValue<ObservableCollection<DiscountViewModel>>(c => c.DiscountViewModels);
            set => SetValue(c => c.DiscountViewModels, value);
        }

        public DiscountViewModel SelectedDiscountViewModel
        {
            get => GetValue<DiscountViewModel>(c => c.SelectedDiscountViewModel);
            set => SetValue(c => c.SelectedDiscountViewModel, value, c => ActiveDiscountName);
        }

        public CouponViewModel CouponViewModel
        {
            get => GetValue<CouponViewModel>(c => c.CouponViewModel);
            set => SetValue(c => c.CouponViewModel, value, c => ActiveDiscountName);
        }

        /// <summary>
        /// A selected discount's name comes first. Otherwise the coupon label is shown whenever a
        /// CouponViewModel exists, whether or not it holds applied coupons.
        /// </summary>
        public string ActiveDiscountName
        {
            get
            {
                if (SelectedDiscountViewModel is not null)
                    return SelectedDiscountViewModel.Name;
                if (CouponViewModel is not null)
                    return DisplayResources.Coupons;
                return string.Empty;
            }
        }

        public ICommand UpdateCreditCardCommand
        {
            get { return GetValue<ICommand>(c => c.UpdateCreditCardCommand); }
            set { SetValue(c => c.UpdateCreditCardCommand, value); }
        }

        public ICommand DeleteCommand
        {
            get { return GetValue<ICommand>(c => c.DeleteCommand); }
            set { SetValue(c => c.DeleteCommand, value); }
        }

        public ICommand DeleteActiveDiscountCommand
        {
            get { return GetValue<ICommand>(c => c.DeleteActiveDiscountCommand); }
            set { SetValue(c => c.DeleteActiveDiscountCommand, value); }
        }

        public ICommand DisplayCouponViewCommand
        {
            get => GetValue<ICommand>(c => c.DisplayCouponViewCommand);
            set => SetValue(c => c.DisplayCouponViewCommand, value);
        }

        public bool QuantityPopupIsOpen
        {
            get => GetValue<bool>(c => c.QuantityPopupIsOpen);
            set => SetValue(c => c.QuantityPopupIsOpen, value);
        }

        public Guid? OrderItemId
        {
            get { return GetValue<Guid?>(c => c.OrderItemId); }
            set { SetValue(c => c.OrderItemId, value); }
        }

        public Guid OrderId
        {
            get { return GetValue<Guid>(c => c.OrderId); }
            set { SetValue(c => c.OrderId, value); }
        }

        public Guid InventoryItemId
        {
            get { return GetValue<Guid>(c => c.InventoryItemId); }
            set { SetValue(c => c.InventoryItemId, value); }
        }

        public Guid InventoryCategoryId
        {
            get { return GetValue<Guid>(c => c.InventoryCategoryId); }
            set { SetValue(c => c.InventoryCategoryId, value); }
        }

        public string Name
        {
            get { return GetValue<string>(c => c.Name); }
            set { SetValue(c => c.Name, value); }
        }

        /// <summary>
        /// The extra selectors passed to SetValue name the properties computed from Quantity.
        /// </summary>
        public int Quantity
        {
            get => GetValue<int>(c => c.Quantity);
            set => SetValue(c => c.Quantity, value,
                c => c.SubTotal, 
                c => c.DiscountAmount,
                c => c.DiscountAmountDisplay);
                
        }


        public decimal ItemPrice
        {
            get { return GetValue<decimal>(c => c.ItemPrice); }
            set { SetValue(c => c.ItemPrice, value, c => c.SubTotal); }
        }

        public int? PlayerId { get; set; }

        public bool IsReservation => FacilitySessionReservationId.HasValue;

        public bool IsNewMember
        {
            get { return GetValue<bool>(c => c.IsNewMember); }
            set { SetValue(c => c.IsNewMember, value, c => c.IsNonMember); }
        }

        public bool IsCurrentMember
        {
            get { return GetValue<bool>(c => c.IsCurrentMember); }
            set { SetValue(c => c.IsCurrentMember, value, c => c.IsNonMember); }
        }
        public bool IsNonMember => !IsNewMember && !IsCurrentMember;

        public DateTime? MembershipChargeDate { get; set; }

        /// <summary>
        /// Changing the expiry date also names the expiring-soon flag and its display text, since
        /// both are computed from the date.
        /// </summary>
        public DateTime? MembershipCreditCardExpirationDate
        {
            get { return GetValue<DateTime?>(c => c.MembershipCreditCardExpirationDate); }
            set
            {
                SetValue(c => c.MembershipCreditCardExpirationDate, value,
                    c => c.IsMembershipCreditCardExpiringSoon,
                    c => c.MembershipCreditCardExpirationDateDisplay);
            }
        }

        /// <summary>
        /// True when the card expires no more than one month after the current UTC time. For
        /// example, a card expiring 20 days from now gives true. With no expiry date the lifted
        /// comparison with null is false.
        /// </summary>
        public bool IsMembershipCreditCardExpiringSoon => 
            DateTime.UtcNow.AddMonths(1) >= MembershipCreditCardExpirationDate;

        public string MembershipChargeDateDisplay => MembershipChargeDate?.ToShortDateString() ?? "Never";

        public string MembershipCreditCardExpirationDateDisplay => 
            MembershipCreditCardExpirationDate?.ToShortDateString() ?? "No Card Found";

        public List<Transaction> PartiallyPaidOrderTransactions { get; set; }
        public decimal SubTotal => Quantity * ItemPrice;
        public decimal TotalAfterDiscount => SubTotal - DiscountAmount;

        public Guid? DiscountId => SelectedDiscountViewModel?.Id;

        /// <summary>
        /// Works out the discount before rounding, from the selected discount first and the applied
        /// coupons second. The result is never more than a cap that differs by source.
        /// </summary>
        public decimal UnroundedDiscountAmount
        {
            get
            {
                if (SelectedDiscountViewModel is not null)
                {
                    // A selected discount is capped at the full line total. For example, with a
                    // price of 20 and a quantity of 3 the cap is 60.
                    decimal cappedSubTotal = ItemPrice * Quantity;
                    decimal amount;

                    // A Fixed value applies per unit on an open order: a value of 5 at quantity 3
                    // gives 15. On a completed order the value is already the line total, so it is
                    // taken once and gives 5.
                    if (SelectedDiscountViewModel.Type == DiscountType.Fixed)
                        amount = (decimal)SelectedDiscountViewModel.Value * (IsCompletedOrder ? 1 : Quantity);
                    else
                    {
                        // A percentage value of 1.0 or less is read as a fraction, and a larger
                        // value is read as a whole percent. So 0.1 and 10 both give 6 on a line
                        // total of 60.
                        if (SelectedDiscountViewModel.Value <= 1.0)
                            amount = (decimal)SelectedDiscountViewModel.Value * SubTotal;
                        else
                            amount = (decimal)SelectedDiscountViewModel.Value / 100m * SubTotal;
                    }
                        
                    return Math.Min(amount, cappedSubTotal);
                }
                else if (CouponViewModel is not null && CouponViewModel.HasAppliedCoupons)
                {
                    // Coupons are capped at a single unit's price, not at the line total. For
                    // example, coupons of 8 and 15 on a price of 20 give min(23, 20) = 20.
                    var cappedSubTotal = ItemPrice;
                    var amount = CouponViewModel.AppliedCoupons.Sum(x => x.RedemptionValue);

                    return Math.Min(amount, cappedSubTotal);
                }
                else
                {
                    return 0;
                }
            }
        }

        public decimal DiscountAmount
        {
            get; set;
        }

        /// <summary>
        /// Formats the amount with two decimals inside parentheses. For example, 6 becomes
        /// "(6.00)".
        /// </summary>
        public string DiscountAmountDisplay => string.Format("({0:0.00})", DiscountAmount);

        /// <summary>
        /// Gives the name of the selected discount, or else the code of the first applied coupon.
        /// DiscountNameDisplay below shows the fixed word "Coupon" instead of that code.
        /// </summary>
        public string DiscountName
        {
            get
            {
                if (SelectedDiscountViewModel is not null)
                    return SelectedDiscountViewModel.Name;

                if (CouponViewModel is not null && CouponViewModel.HasAppliedCoupons)
                    return CouponViewModel.AppliedCoupons.First().Code;

                return string.Empty;
            }
        }

        public string DiscountNameDisplay
        {
            get
            {
                if (SelectedDiscountViewModel is not null)
                    return SelectedDiscountViewModel.Name;

                if (CouponViewModel is not null && CouponViewModel.HasAppliedCoupons)
                    return "Coupon";

                return string.Empty;
            }
        }

        public bool Taxable
        {
            get { return GetValue<bool>(c => c.Taxable); }
            set { SetValue(c => c.Taxable, value); }
        }

        public decimal AllocatedTax
        {
            get { return GetValue<decimal>(c => c.AllocatedTax); }
            set { SetValue(c => c.AllocatedTax, value); }
        }

        public string Code { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsMembershipMenuOpen
        {
            get { return GetValue<bool>(c => c.IsMembershipMenuOpen); }
            set { SetValue(c => c.IsMembershipMenuOpen, value); }
        }

        /// <summary>
        /// Opening or closing the discount popup also sets the coupon window to open exactly when
        /// coupons have been applied.
        /// </summary>
        public bool IsDiscountOpen
        {
            get { return GetValue<bool>(c => c.IsDiscountOpen); }
            set
            {
                SetValue(c => c.IsDiscountOpen, value);
                IsCouponWindowOpen = CouponViewModel?.HasAppliedCoupons ?? false;
            }
        }
        /// <summary>
        /// HasDiscount gates CanApplyDiscount and CanRedeemCoupon, so a line holding a discount or
        /// coupon accepts neither until it is cleared.
        /// </summary>
        public bool HasDiscount
        {
            get { return GetValue<bool>(c => c.HasDiscount); }
            set { SetValue(c => c.HasDiscount, value, c => c.DiscountAmount, c => c.DiscountName, c => DiscountAmountDisplay, c => c.CanRedeemCoupon); }
        }

        public bool CanApplyDiscount(DiscountViewModel discount)
        {
            return !HasDiscount && discount.UserHasAccessToDiscount;
        }

        /// <summary>
        /// Coupons can be redeemed only on reservation lines, and only when no discount is held.
        /// </summary>
        public bool CanRedeemCoupon => !HasDiscount && FacilitySessionReservationId.HasValue;

        public bool IsCouponWindowOpen
        {
            get { return GetValue<bool>(c => c.IsCouponWindowOpen); }
            set { SetValue(c => c.IsCouponWindowOpen, value); }
        }

        public Guid? FacilitySessionReservationId { get; set; }


        /// <summary>
        /// Reservation lines keep a fixed quantity.
        /// </summary>
        public bool IsQuantityEnabled { get => !FacilitySessionReservationId.HasValue; }

        public bool IsSelected
        {
            get => GetValue<bool>(c => c.IsSelected);
            set => SetValue(c => c.IsSelected, value);
        }

        public bool IsCompletedOrder
        {
            get => GetValue<bool>(c => c.IsCompletedOrder);
            set => SetValue(c => c.IsCompletedOrder, value);
        }

        public Guid? MembershipAutoDiscountId { get; set; }

        public bool HasMembershipDiscount { get; set; }

        public decimal FacilityTaxPercentage
        {
            get => GetValue<decimal>(c => c.FacilityTaxPercentage);
            set => SetValue(c => c.FacilityTaxPercentage, value);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clears any coupons, selects the given discount, which may be null, and records whether
        /// it is the membership auto discount. It then recomputes HasDiscount. It relies on
        /// CouponViewModel being non-null.
        /// </summary>
        public void ApplyDiscount(DiscountViewModel discount)
        {
            CouponViewModel.ClearCoupons();

            SelectedDiscountViewModel = discount;
            // This compares nullable ids, so a null discount and a null MembershipAutoDiscountId
            // count as equal here.
            HasMembershipDiscount = discount?.Id == MembershipAutoDiscountId;

            BaseApplyDiscount();
        }

        /// <summary>
        /// An item built from a stored order has no InventoryItem, so nothing is released for it.
        /// </summary>
        public void OnDelete()
        {
            //Allow the inventory item to be added back to the cart
            if (InventoryItem is not null)
                InventoryItem.CanAddToCart = true;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Runs when the coupon view model reports a change in HasAppliedCoupons. It drops the
        /// selected discount so that coupons are the only reduction left.
        /// </summary>
        private void ApplyCoupon()
        {
            SelectedDiscountViewModel = null;

            BaseApplyDiscount();
        }

        /// <summary>
        /// HasDiscount is true while either a discount is selected or coupons are applied. This is
        /// the single place that sets it after an apply or a clear.
        /// </summary>
        private void BaseApplyDiscount()
        {
            HasDiscount =
                SelectedDiscountViewModel is not null ||
                CouponViewModel.HasAppliedCoupons;
        }

        private void OnDisplayCouponViewCommand()
        {
            IsCouponWindowOpen = true;
        }

        /// <summary>
        /// Deselects every listed discount and empties the applied coupons. Each IsSelected change
        /// that a discount reports comes back through DiscountViewModelPropertyChanged.
        /// </summary>
        private void OnDeleteActiveDiscountCommand()
        {
            DiscountViewModels.ForEach(x => x.IsSelected = false);

            SelectedDiscountViewModel = null;
            CouponViewModel.AppliedCoupons.Clear();
        }

        /// <summary>
        /// The sender is ignored. On any selection change the first selected discount in the list
        /// is applied, or none when all are cleared, and the discount popup is then closed.
        /// </summary>
        private void DiscountViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<DiscountViewModel>(c => c.IsSelected))
            {
                var selected = DiscountViewModels.FirstOrDefault(x => x.IsSelected);
                ApplyDiscount(selected);
                IsDiscountOpen = false;
            }

            // Changes to HasAppliedCoupons arrive from the coupon view model, which is subscribed
            // in the first constructor.
            if (e.PropertyName == GetPropertyName<CouponViewModel>(c => c.HasAppliedCoupons))
            {
                ApplyCoupon();
            }
        }

        #endregion
    }
}
