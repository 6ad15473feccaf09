/*
 * View model for the reservation wizard. It carries session choice, quantity, payment method and
 * card entry, coupon, gift card and reservation codes, cost overrides, customer contact fields and
 * facility settings. Two card-saving flags are kept in sync with CreditCardManual.SaveCreditCard.
 * CopyFrom rebuilds the session, date, order item and payment method from a stored reservation,
 * mapping the order's primary payment source through GetPaymentMethod.
 */
using TalroDor.Common.Enums;
using TalroDor.Web.Common.Attributes;
using TalroDor.Web.Common.Enums;
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.TransferModels;

public class ReservationTransportModel
{
    private string _userName;
    private bool _saveCreditCardInformation;
    private bool _saveMembershipCreditCardInformation;

    public string SquareApplicationId = "YOUR_SQUARE_APPLICATION_ID";

    
    /// <summary>
    /// Setting SaveMembershipCreditCardInformation here does not reach a card model, because
    /// CreditCardManual is still null. SessionDate defaults to today's UTC date with the time
    /// dropped.
    /// </summary>
    public ReservationTransportModel()
    {
        AppliedGiftCards = new List<string>();
        SaveMembershipCreditCardInformation = true;
        SessionDate = DateTime.UtcNow.Date;
    }

    public int UserId { get; set; }

    /// <summary>
    /// Read-only here; the value is only changed through SetUserName.
    /// </summary>
    public string Username => _userName;

    public Guid? PlayerAlternateId { get; set; }

    public int PlayerRank { get; set; }

    [Display(Name = "SessionDate", ResourceType = typeof(DisplayResources))]
    public DateTime SessionDate { get; set; }

    public bool SessionDateBypass { get; set; }

    [Display(Name = "#")]
    public int Quantity { get; set; }

    public Guid FacilitySessionId { get; set; }

    [Display(Name = "EnterGroupName", ResourceType = typeof(DisplayResources))]
    public string GroupName { get; set; }

    [Display(Name = "Coupon", ResourceType = typeof(DisplayResources))]
    public string CouponCode { get; set; }

    [Display(Name = "GiftCardCodePlaceholder", ResourceType = typeof(DisplayResources))]
    public string GiftCardCode { get; set; }

    public PaymentMethod PaymentMethod { get; set; }

    [RequiredLocalized]
    public string CreditCardSwipe { get; set; }

    public CreditCardManualTransportModel CreditCardManual { get; set; }

    public CurrencyType CurrencyType { get; set; }

    [Display(Name = "CodePlaceholder", ResourceType = typeof(DisplayResources))]
    public string ReservationCode { get; set; }

    public Guid FacilityId { get; set; }

    public bool IsKiosk { get; set; }

    public bool IsKioskNoSwipe { get; set; }

    public bool IsPlayer { get; set; }

    public bool IsGuest { get; set; }

    public bool IsNewMember { get; set; }

    public bool? IsExistingMember { get; set; }

    public DateTime ExpiringMembershipEndDate { get; set; }

    public bool IsManagement { get; set; }

    public int WizardStep { get; set; }

    public string ManagerCode { get; set; }

    public bool ReservationCodeBypass { get; set; }

    public bool SessionSelectBypass { get; set; }

    [Display(Name = "CostOverride", ResourceType = typeof(DisplayResources))]
    [DataType(DataType.Currency)]
    public decimal? CostOverride { get; set; }

    [Display(Name = "AddTax", ResourceType = typeof(DisplayResources))]
    public bool CostOverrideAddTax { get; set; }

    [Display(Name = "ManagerCode", ResourceType = typeof(DisplayResources))]
    public string CostOverrideManagerCode { get; set; }

    [Display(Name = "DiscountId", ResourceType = typeof(DisplayResources))]
    public Guid? CostOverrideDiscountId { get; set; }

    [Display(Name = "EmailAddressPlaceholder", ResourceType = typeof(DisplayResources))]
    public string CustomerEmailAddress { get; set; }

    [Display(Name = "PhoneNumberPlaceholder", ResourceType = typeof(DisplayResources))]
    public string CustomerPhoneNumber { get; set; }

    [Display(Name = "CustomerNameOrNotes", ResourceType = typeof(DisplayResources))]
    public string Notes { get; set; }

    public bool EnableOnlinePayment { get; set; }

    public bool EnableKioskPayment { get; set; }

    public string FacilityName { get; set; }

    public DateTime? PlayerBirthDay { get; set; }

    public IEnumerable<Facility> Locations { get; set; }

    public IEnumerable<AppliedCouponTransportModel> AppliedCouponCodes { get; set; }

    public IEnumerable<string> AppliedGiftCards { get; set; }

    public IEnumerable<AssignedPlayerTransportModel> AssignedPlayerIds { get; set; }

    public string ErrorMessage { get; set; }

    public OrderItem OrderItem { get; set; }

    public DifficultyFlag DifficultyFlag { get; set; }

    public string ReservationNote { get; set; }

    /// <summary>
    /// The setter writes the OR of both save flags into CreditCardManual, but only if it exists at
    /// that moment. A CreditCardManual assigned later is not resynced until one of the flags is set
    /// again.
    /// </summary>
    [Display(ResourceType = typeof(DisplayResources), Name = "SaveCreditCardInformationForFuturePurchases")]
    public bool SaveCreditCardInformation
    {
        get { return _saveCreditCardInformation; }
        set
        {
            _saveCreditCardInformation = value;
            if (CreditCardManual != null)
            {
                CreditCardManual.SaveCreditCard = _saveCreditCardInformation || _saveMembershipCreditCardInformation;
            }
        }
    }

    /// <summary>
    /// Mirrors SaveCreditCardInformation. The card is saved if either flag is true; for example,
    /// this false and the other true still gives SaveCreditCard = true.
    /// </summary>
    [Display(ResourceType = typeof(DisplayResources), Name = "SaveCreditCardInformationForFuturePurchases")]
    public bool SaveMembershipCreditCardInformation
    {
        get { return _saveMembershipCreditCardInformation; }
        set
        {
            _saveMembershipCreditCardInformation = value;
            if (CreditCardManual != null)
            {
                CreditCardManual.SaveCreditCard = _saveCreditCardInformation || _saveMembershipCreditCardInformation;
            }
        }
    }

    public bool HasHeartlandProcessing { get; set; }
    public Guid CompanyId { get; set; }
    public List<PlayerCreditCardTransportModel> PlayerCreditCards { get; set; }
    public Guid? CreditCardSavedId { get; set; }

    public string SquareLocationId { get; set; }
    /// <summary>
    /// Rebuilt from PlayerRank on every access, so it reflects the current rank.
    /// </summary>
    public IEnumerable<DifficultyTransportModel> DifficultyModels => DifficultyTransportModel.GetDefaults(PlayerRank);

    [Display(ResourceType = typeof(DisplayResources), Name = "SearchCriteria")]
    public string PlayerSearchCriteria { get; set; }

    public bool DifficultyEnabled {  get; set; }
    public bool GroupsEnabled { get; set; }

    /// <summary>
    /// The payment method comes from the reservation's own order item first, then from its
    /// reservation code's order item, and otherwise is None. Each path needs the order item's Order
    /// to be loaded.
    /// </summary>
    public void CopyFrom(FacilitySessionReservation reservation)
    {
        FacilitySessionId = reservation.FacilitySessionId;
        SessionDate = reservation.SessionDate;
        OrderItem = reservation.OrderItem;

        if (reservation.OrderItem != null)
        {
            PaymentMethod = GetPaymentMethod(reservation.OrderItem.Order.GetPrimaryPaymentSource());
        }
        else if(reservation.ReservationCode != null)
        {
            PaymentMethod = GetPaymentMethod(reservation.ReservationCode.OrderItem.Order.GetPrimaryPaymentSource());
        }
        else
        {
            PaymentMethod = PaymentMethod.None;
        }
    }

    /// <summary>
    /// Card payments always map to Credit, never Debit. Any source not listed here becomes None.
    /// </summary>
    private PaymentMethod GetPaymentMethod(TransactionPaymentSource source)
    {
        switch (source)
        {
            case TransactionPaymentSource.GiftCard:
                return PaymentMethod.GiftCard;
            case TransactionPaymentSource.CreditCard:
                return PaymentMethod.Credit;
            case TransactionPaymentSource.ManagerOverride:
                return PaymentMethod.ManagerOverride;
            case TransactionPaymentSource.Cash:
                return PaymentMethod.FrontCounterCash;
            case TransactionPaymentSource.Check:
                return PaymentMethod.FrontCounterCheck;
            default:
                return PaymentMethod.None;
        }
    }

    public void SetUserName(string userName)
    {
        _userName = userName;
    }
}
