/*
 * Lets the user apply a single discount code, tied to a reservation, by checking it with the web
 * API first as a coupon and then as a gift ticket. A successful check replaces the applied list
 * with one entry; for gift tickets that entry carries a per-unit value and optional tax. Each
 * entry can be removed through the shared delete command. HasAppliedCoupons is derived from the
 * list, so additions and removals raise its change notification by hand.
 */
#region  - Using Directives -

using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.TransferModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using PelbeNo.Common;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.ViewModels;

#endregion

namespace TalroDor.Desktop.ViewModels
{
    public class CouponViewModel : BaseViewModel<CouponViewModel>
    {
        private readonly IWebApiService WebApiService;

        #region  - Construcotrs -

        /// <summary>
        /// Only this constructor resolves the web API service and creates the two commands; the
        /// price and tax settings feed the gift ticket calculation.
        /// </summary>
        public CouponViewModel(Guid? facilitySessionReservationId, decimal itemPrice, bool taxable, decimal facilityTaxPercentage)
        {
            WebApiService = Container.GetObject<IWebApiService>();
            AppliedCoupons = new ObservableCollection<AppliedCouponViewModel>();
            ApplyCouponCommand = new RelayCommand(_ => OnApplyCouponCommand());
            DeleteAppliedCouponCommand = new RelayCommand(x => OnDeleteAppliedCouponCommand((AppliedCouponViewModel)x));
            FacilitySessionReservationId = facilitySessionReservationId;
            ItemPrice = itemPrice;
            Taxable = taxable;
            FacilityTaxPercentage = facilityTaxPercentage;
        }

        public CouponViewModel(IEnumerable<AppliedCouponViewModel> coupons)
        {
            // Wraps a copy of the given coupons and sets nothing else.
            AppliedCoupons = new ObservableCollection<AppliedCouponViewModel>(coupons.ToList());
        }

        #endregion
  
        #region Properties
        public bool HasAppliedCoupons
        {
            // Computed from AppliedCoupons on every read.
            get => AppliedCoupons.Any();
        }

        public ObservableCollection<AppliedCouponViewModel> AppliedCoupons
        {
            get { return GetValue(c => c.AppliedCoupons); }
            set { SetValue(c => c.AppliedCoupons, value); }
        }

        public string NewCouponCode
        {
            get { return GetValue(c => c.NewCouponCode); }
            set { SetValue(c => c.NewCouponCode, value); }
        }

        public ICommand ApplyCouponCommand
        {
            get { return GetValue(c => c.ApplyCouponCommand); }
            set { SetValue(c => c.ApplyCouponCommand, value); }
        }

        public ICommand DeleteAppliedCouponCommand
        {
            get { return GetValue(c => c.DeleteAppliedCouponCommand); }
            set { SetValue(c => c.DeleteAppliedCouponCommand, value); }
        }

        public string ValidationMessage
        {
            get { return GetValue(c => c.ValidationMessage); }
            set { SetValue(c => c.ValidationMessage, value); }
        }

        private Guid? FacilitySessionReservationId { get; set; }

        private decimal ItemPrice { get; set; } = 0;

        private bool Taxable { get; set; } = false;

        private decimal FacilityTaxPercentage { get; set; } = 0;
        #endregion

        #region Public Methods

        public void ClearCoupons() 
        {
            AppliedCoupons.Clear();
        }

        #endregion
        private async void OnApplyCouponCommand() 
        {
            // Without a reservation id no request is sent, and ValidationMessage keeps its
            // previous text.
            if (!FacilitySessionReservationId.HasValue) return;

            // NumberOfTimesApplied counts entries that already hold this code. A success clears
            // the list first, so this count is 0 or 1.
            var verifyCouponModel = new VerifyCouponViewModel
            {
                FacilitySessionDateTime = DateTime.UtcNow,
                FacilitySessionReservationId = FacilitySessionReservationId,
                NumberOfTimesApplied = AppliedCoupons.Count(x => x.Code == NewCouponCode),
                Type = DiscountCodeType.Coupon,
                PlayerId = 4,
                RedeemCode = NewCouponCode,
                ItemPrice = ItemPrice
            };

            // Cleared before the first await, so an old message is gone while the checks run.
            ValidationMessage = string.Empty;

            var applyCouponResult = await WebApiService.PostCouponTest(verifyCouponModel);

            // If the coupon check returns null or is not valid, the same model is sent again as a
            // gift ticket.
            if (applyCouponResult == null || !applyCouponResult.IsValid) 
            {
                verifyCouponModel.Type = DiscountCodeType.GiftTicket;
                applyCouponResult = await WebApiService.PostCouponTest(verifyCouponModel);
            }
            
            // A null gift ticket result ends the method quietly, leaving ValidationMessage empty.
            if (applyCouponResult == null) return;

            if (!applyCouponResult.IsValid)
            {
                // When both checks fail, the message shown comes from the gift ticket check.
                ValidationMessage = applyCouponResult.ValidationMessage;
            }
            else 
            {
                // The list is cleared before the new entry is added. If the gift ticket lookup
                // returns null, the list ends up empty.
                AppliedCoupons.Clear();

                if (verifyCouponModel.Type == DiscountCodeType.GiftTicket)
                {
                    var giftTicket = await WebApiService.GetGiftTicket(applyCouponResult.CouponId);

                    if (giftTicket != null)
                    {
                        // Gives the per-unit value of the order; for example, a subtotal of 50
                        // over quantity 2 gives 25.
                        var giftTicketValue = giftTicket.OrderItem.Order.SubTotal / giftTicket.OrderItem.Quantity;

                        // FacilityTaxPercentage is multiplied in directly: 25 at 0.08 gives 2.00.
                        // A result of 2.345 would round to 2.35. A non-taxable item gets 0.
                        var allocatedTax = Taxable ? Math.Round(giftTicketValue * FacilityTaxPercentage, 2, MidpointRounding.AwayFromZero) : 0;

                        AppliedCoupons.Add(new AppliedCouponViewModel(DeleteAppliedCouponCommand)
                        {
                            Code = NewCouponCode,
                            RedemptionValue = applyCouponResult.RedemptionValue,
                            Type = verifyCouponModel.Type,
                            GiftTicketId = giftTicket.Id,
                            GiftTicketValue = giftTicketValue,
                            Tax = allocatedTax
                        });
                    }
                }
                else 
                {
                    AppliedCoupons.Add(new AppliedCouponViewModel(DeleteAppliedCouponCommand)
                    {
                        Code = NewCouponCode,
                        RedemptionValue = applyCouponResult.RedemptionValue,
                        Type = verifyCouponModel.Type
                    });
                }

                OnPropertyChanged(c => c.HasAppliedCoupons);
            }
        }

        private void OnDeleteAppliedCouponCommand(AppliedCouponViewModel coupon) 
        {
            // The removal changes HasAppliedCoupons, so its notification is raised manually here.
            AppliedCoupons.Remove(coupon);
            OnPropertyChanged(c => c.HasAppliedCoupons);
        }
    }
}
