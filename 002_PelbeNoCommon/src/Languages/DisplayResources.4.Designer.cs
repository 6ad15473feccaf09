namespace PelbeNo.Common.Languages {
    using System;
    
    
    public partial class DisplayResources {
        
        public static string Cost {
            get {
                return ResourceManager.GetString("Cost", resourceCulture);
            }
        }
        
        public static string CostOverride {
            get {
                return ResourceManager.GetString("CostOverride", resourceCulture);
            }
        }
        
        public static string Countdown {
            get {
                return ResourceManager.GetString("Countdown", resourceCulture);
            }
        }
        
        public static string CountdownEnd {
            get {
                return ResourceManager.GetString("CountdownEnd", resourceCulture);
            }
        }
        
        public static string CountdownSeconds {
            get {
                return ResourceManager.GetString("CountdownSeconds", resourceCulture);
            }
        }
        
        public static string CountdownStart {
            get {
                return ResourceManager.GetString("CountdownStart", resourceCulture);
            }
        }
        
        public static string CountdownTime {
            get {
                return ResourceManager.GetString("CountdownTime", resourceCulture);
            }
        }
        
        public static string Country {
            get {
                return ResourceManager.GetString("Country", resourceCulture);
            }
        }
        
        public static string CountryNotSupported {
            get {
                return ResourceManager.GetString("CountryNotSupported", resourceCulture);
            }
        }
        
        public static string CountryNotSupportedForTextMessages {
            get {
                return ResourceManager.GetString("CountryNotSupportedForTextMessages", resourceCulture);
            }
        }
        
        public static string Coupon {
            get {
                return ResourceManager.GetString("Coupon", resourceCulture);
            }
        }
        
        public static string CouponCode {
            get {
                return ResourceManager.GetString("CouponCode", resourceCulture);
            }
        }
        
        public static string CouponCodes {
            get {
                return ResourceManager.GetString("CouponCodes", resourceCulture);
            }
        }
        
        public static string CouponDescription {
            get {
                return ResourceManager.GetString("CouponDescription", resourceCulture);
            }
        }
        
        public static string CouponDiscount {
            get {
                return ResourceManager.GetString("CouponDiscount", resourceCulture);
            }
        }
        
        public static string CouponDiscountNoPayment {
            get {
                return ResourceManager.GetString("CouponDiscountNoPayment", resourceCulture);
            }
        }
        
        public static string CouponExpire {
            get {
                return ResourceManager.GetString("CouponExpire", resourceCulture);
            }
        }
        
        public static string CouponExpired {
            get {
                return ResourceManager.GetString("CouponExpired", resourceCulture);
            }
        }
        
        public static string CouponGroupDescriptionFormat {
            get {
                return ResourceManager.GetString("CouponGroupDescriptionFormat", resourceCulture);
            }
        }
        
        public static string CouponInvalidFacility {
            get {
                return ResourceManager.GetString("CouponInvalidFacility", resourceCulture);
            }
        }
        
        public static string CouponLastRedeemedMessage {
            get {
                return ResourceManager.GetString("CouponLastRedeemedMessage", resourceCulture);
            }
        }
        
        public static string CouponLists {
            get {
                return ResourceManager.GetString("CouponLists", resourceCulture);
            }
        }
        
        public static string CouponManager {
            get {
                return ResourceManager.GetString("CouponManager", resourceCulture);
            }
        }
        
        public static string CouponNotAvailable {
            get {
                return ResourceManager.GetString("CouponNotAvailable", resourceCulture);
            }
        }
        
        public static string CouponNotFound {
            get {
                return ResourceManager.GetString("CouponNotFound", resourceCulture);
            }
        }
        
        public static string CouponNotValid {
            get {
                return ResourceManager.GetString("CouponNotValid", resourceCulture);
            }
        }
        
        public static string Coupons {
            get {
                return ResourceManager.GetString("Coupons", resourceCulture);
            }
        }
        
        public static string CouponsNotAcceptedAtSession {
            get {
                return ResourceManager.GetString("CouponsNotAcceptedAtSession", resourceCulture);
            }
        }
        
        public static string CouponType {
            get {
                return ResourceManager.GetString("CouponType", resourceCulture);
            }
        }
        
        public static string CouponUsed {
            get {
                return ResourceManager.GetString("CouponUsed", resourceCulture);
            }
        }
        
        public static string CouponValueIsLessThenMembershipDiscount {
            get {
                return ResourceManager.GetString("CouponValueIsLessThenMembershipDiscount", resourceCulture);
            }
        }
        
        public static string CovnertDeviceRequestNotFound {
            get {
                return ResourceManager.GetString("CovnertDeviceRequestNotFound", resourceCulture);
            }
        }
        
        public static string CQB {
            get {
                return ResourceManager.GetString("CQB", resourceCulture);
            }
        }
        
        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        public static string CreateAccount {
            get {
                return ResourceManager.GetString("CreateAccount", resourceCulture);
            }
        }
        
        public static string CreateAndReserveAnotherPlayer {
            get {
                return ResourceManager.GetString("CreateAndReserveAnotherPlayer", resourceCulture);
            }
        }
        
        public static string CreateASessionInBarracks {
            get {
                return ResourceManager.GetString("CreateASessionInBarracks", resourceCulture);
            }
        }
        
        public static string CreateAShow {
            get {
                return ResourceManager.GetString("CreateAShow", resourceCulture);
            }
        }
        
        public static string CreateCompany {
            get {
                return ResourceManager.GetString("CreateCompany", resourceCulture);
            }
        }
        
        public static string CreateCompanyExplanation {
            get {
                return ResourceManager.GetString("CreateCompanyExplanation", resourceCulture);
            }
        }
        
        public static string CreateCompanyLocationExplanation {
            get {
                return ResourceManager.GetString("CreateCompanyLocationExplanation", resourceCulture);
            }
        }
        
        public static string CreateCompanyUser {
            get {
                return ResourceManager.GetString("CreateCompanyUser", resourceCulture);
            }
        }
        
        public static string CreateCreditCard {
            get {
                return ResourceManager.GetString("CreateCreditCard", resourceCulture);
            }
        }
        
        public static string CreateDate {
            get {
                return ResourceManager.GetString("CreateDate", resourceCulture);
            }
        }
        
        public static string CreatedBy {
            get {
                return ResourceManager.GetString("CreatedBy", resourceCulture);
            }
        }
        
        public static string CreatedDateTime {
            get {
                return ResourceManager.GetString("CreatedDateTime", resourceCulture);
            }
        }
        
        public static string CreateDiscount {
            get {
                return ResourceManager.GetString("CreateDiscount", resourceCulture);
            }
        }
        
        public static string CreateEmail {
            get {
                return ResourceManager.GetString("CreateEmail", resourceCulture);
            }
        }
        
        public static string CreateFacilityEmployee {
            get {
                return ResourceManager.GetString("CreateFacilityEmployee", resourceCulture);
            }
        }
        
        public static string CreateFacilityGuest {
            get {
                return ResourceManager.GetString("CreateFacilityGuest", resourceCulture);
            }
        }
        
        public static string CreateFacilityManager {
            get {
                return ResourceManager.GetString("CreateFacilityManager", resourceCulture);
            }
        }
        
        public static string CreateFacilitySessionType {
            get {
                return ResourceManager.GetString("CreateFacilitySessionType", resourceCulture);
            }
        }
        
        public static string CreateFacilityUser {
            get {
                return ResourceManager.GetString("CreateFacilityUser", resourceCulture);
            }
        }
        
        public static string CreateFailed {
            get {
                return ResourceManager.GetString("CreateFailed", resourceCulture);
            }
        }
        
        public static string CreateField {
            get {
                return ResourceManager.GetString("CreateField", resourceCulture);
            }
        }
        
        public static string CreateGuestAccount {
            get {
                return ResourceManager.GetString("CreateGuestAccount", resourceCulture);
            }
        }
        
        public static string CreateInventoryCategory {
            get {
                return ResourceManager.GetString("CreateInventoryCategory", resourceCulture);
            }
        }
        
        public static string CreateInventoryItem {
            get {
                return ResourceManager.GetString("CreateInventoryItem", resourceCulture);
            }
        }
        
        public static string CreateKiosk {
            get {
                return ResourceManager.GetString("CreateKiosk", resourceCulture);
            }
        }
        
        public static string CreateKioskUser {
            get {
                return ResourceManager.GetString("CreateKioskUser", resourceCulture);
            }
        }
        
        public static string CreateLeaderboard {
            get {
                return ResourceManager.GetString("CreateLeaderboard", resourceCulture);
            }
        }
        
        public static string CreateLocation {
            get {
                return ResourceManager.GetString("CreateLocation", resourceCulture);
            }
        }
        
        public static string CreateMatch {
            get {
                return ResourceManager.GetString("CreateMatch", resourceCulture);
            }
        }
        
        public static string CreateMembership {
            get {
                return ResourceManager.GetString("CreateMembership", resourceCulture);
            }
        }
        
        public static string CreateMembershipAtLocation {
            get {
                return ResourceManager.GetString("CreateMembershipAtLocation", resourceCulture);
            }
        }
        
        public static string CreateMission {
            get {
                return ResourceManager.GetString("CreateMission", resourceCulture);
            }
        }
        
        public static string CreateSession {
            get {
                return ResourceManager.GetString("CreateSession", resourceCulture);
            }
        }
        
        public static string CreateSessionCategory {
            get {
                return ResourceManager.GetString("CreateSessionCategory", resourceCulture);
            }
        }
        
        public static string CreateSessionTypes {
            get {
                return ResourceManager.GetString("CreateSessionTypes", resourceCulture);
            }
        }
        
        public static string CreateSuccessful {
            get {
                return ResourceManager.GetString("CreateSuccessful", resourceCulture);
            }
        }
        
        public static string CreateWaiver {
            get {
                return ResourceManager.GetString("CreateWaiver", resourceCulture);
            }
        }
        
        public static string CreditCard {
            get {
                return ResourceManager.GetString("CreditCard", resourceCulture);
            }
        }
        
        public static string CreditCardCVV {
            get {
                return ResourceManager.GetString("CreditCardCVV", resourceCulture);
            }
        }
        
        public static string CreditCardExpiration {
            get {
                return ResourceManager.GetString("CreditCardExpiration", resourceCulture);
            }
        }
        
        public static string CreditCardExpirationPlaceholder {
            get {
                return ResourceManager.GetString("CreditCardExpirationPlaceholder", resourceCulture);
            }
        }
        
        public static string CreditCardForm {
            get {
                return ResourceManager.GetString("CreditCardForm", resourceCulture);
            }
        }
        
        public static string CreditCardNotPresent {
            get {
                return ResourceManager.GetString("CreditCardNotPresent", resourceCulture);
            }
        }
        
        public static string CreditCardNotPresentRefund {
            get {
                return ResourceManager.GetString("CreditCardNotPresentRefund", resourceCulture);
            }
        }
        
        public static string CreditCardNumber {
            get {
                return ResourceManager.GetString("CreditCardNumber", resourceCulture);
            }
        }
        
        public static string CreditCardNumberPlaceholder {
            get {
                return ResourceManager.GetString("CreditCardNumberPlaceholder", resourceCulture);
            }
        }
        
        public static string CreditCardPresent {
            get {
                return ResourceManager.GetString("CreditCardPresent", resourceCulture);
            }
        }
        
        public static string CreditCardPresentRefund {
            get {
                return ResourceManager.GetString("CreditCardPresentRefund", resourceCulture);
            }
        }
        
        public static string CreditCardReadError {
            get {
                return ResourceManager.GetString("CreditCardReadError", resourceCulture);
            }
        }
        
        public static string CreditCardRevenue {
            get {
                return ResourceManager.GetString("CreditCardRevenue", resourceCulture);
            }
        }
        
        public static string CreditCardSwipe {
            get {
                return ResourceManager.GetString("CreditCardSwipe", resourceCulture);
            }
        }
        
        public static string CreditOrDebit {
            get {
                return ResourceManager.GetString("CreditOrDebit", resourceCulture);
            }
        }
        
        public static string CreditOrDebitCard {
            get {
                return ResourceManager.GetString("CreditOrDebitCard", resourceCulture);
            }
        }
        
        public static string CurrencyType {
            get {
                return ResourceManager.GetString("CurrencyType", resourceCulture);
            }
        }
        
        public static string Current {
            get {
                return ResourceManager.GetString("Current", resourceCulture);
            }
        }
        
        public static string CurrentCash {
            get {
                return ResourceManager.GetString("CurrentCash", resourceCulture);
            }
        }
        
        public static string CurrentPassword {
            get {
                return ResourceManager.GetString("CurrentPassword", resourceCulture);
            }
        }
        
        public static string CurrentStreak {
            get {
                return ResourceManager.GetString("CurrentStreak", resourceCulture);
            }
        }
        
        public static string CurrentValue {
            get {
                return ResourceManager.GetString("CurrentValue", resourceCulture);
            }
        }
        
        public static string Custom {
            get {
                return ResourceManager.GetString("Custom", resourceCulture);
            }
        }
        
        public static string CustomerDashboard {
            get {
                return ResourceManager.GetString("CustomerDashboard", resourceCulture);
            }
        }
        
        public static string CustomerEmailAddress {
            get {
                return ResourceManager.GetString("CustomerEmailAddress", resourceCulture);
            }
        }
        
        public static string CustomerExport {
            get {
                return ResourceManager.GetString("CustomerExport", resourceCulture);
            }
        }
        
        public static string CustomerNameOrNotes {
            get {
                return ResourceManager.GetString("CustomerNameOrNotes", resourceCulture);
            }
        }
        
        public static string CustomerPhoneNumber {
            get {
                return ResourceManager.GetString("CustomerPhoneNumber", resourceCulture);
            }
        }
        
        public static string CustomMatches {
            get {
                return ResourceManager.GetString("CustomMatches", resourceCulture);
            }
        }
        
        public static string CustomPrice {
            get {
                return ResourceManager.GetString("CustomPrice", resourceCulture);
            }
        }
        
        public static string CVV {
            get {
                return ResourceManager.GetString("CVV", resourceCulture);
            }
        }
        
        public static string CvvRequired {
            get {
                return ResourceManager.GetString("CvvRequired", resourceCulture);
            }
        }
        
        public static string Daily {
            get {
                return ResourceManager.GetString("Daily", resourceCulture);
            }
        }
        
        public static string DailyHoursHtml {
            get {
                return ResourceManager.GetString("DailyHoursHtml", resourceCulture);
            }
        }
        
        public static string DailyReservationsEmail {
            get {
                return ResourceManager.GetString("DailyReservationsEmail", resourceCulture);
            }
        }
        
        public static string DailyStatistics {
            get {
                return ResourceManager.GetString("DailyStatistics", resourceCulture);
            }
        }
        
        public static string DailyUsageCombatService {
            get {
                return ResourceManager.GetString("DailyUsageCombatService", resourceCulture);
            }
        }
        
        public static string DailyUsageEmail {
            get {
                return ResourceManager.GetString("DailyUsageEmail", resourceCulture);
            }
        }
        
        public static string Damage {
            get {
                return ResourceManager.GetString("Damage", resourceCulture);
            }
        }
        
        public static string DamageInvulnerability {
            get {
                return ResourceManager.GetString("DamageInvulnerability", resourceCulture);
            }
        }
        
        public static string Dashboard {
            get {
                return ResourceManager.GetString("Dashboard", resourceCulture);
            }
        }
        
        public static string Database {
            get {
                return ResourceManager.GetString("Database", resourceCulture);
            }
        }
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        public static string DateOfBirth {
            get {
                return ResourceManager.GetString("DateOfBirth", resourceCulture);
            }
        }
        
        public static string DateRange {
            get {
                return ResourceManager.GetString("DateRange", resourceCulture);
            }
        }
        
        public static string Dates {
            get {
                return ResourceManager.GetString("Dates", resourceCulture);
            }
        }
        
        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }
        
        public static string DayAgo {
            get {
                return ResourceManager.GetString("DayAgo", resourceCulture);
            }
        }
        
        public static string DayDuration {
            get {
                return ResourceManager.GetString("DayDuration", resourceCulture);
            }
        }
        
        public static string DayOfWeek {
            get {
                return ResourceManager.GetString("DayOfWeek", resourceCulture);
            }
        }
        
        public static string DayReport {
            get {
                return ResourceManager.GetString("DayReport", resourceCulture);
            }
        }
        
        public static string Days {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }
        
        public static string DaysAgo {
            get {
                return ResourceManager.GetString("DaysAgo", resourceCulture);
            }
        }
        
        public static string DaysRemaining {
            get {
                return ResourceManager.GetString("DaysRemaining", resourceCulture);
            }
        }
        
        public static string DaysToResign {
            get {
                return ResourceManager.GetString("DaysToResign", resourceCulture);
            }
        }
        
        public static string Deactivated {
            get {
                return ResourceManager.GetString("Deactivated", resourceCulture);
            }
        }
        
        public static string DeadAtStart {
            get {
                return ResourceManager.GetString("DeadAtStart", resourceCulture);
            }
        }
        
        public static string Deaths {
            get {
                return ResourceManager.GetString("Deaths", resourceCulture);
            }
        }
        
        public static string DeathsOverMin {
            get {
                return ResourceManager.GetString("DeathsOverMin", resourceCulture);
            }
        }
        
        public static string DeathsOverSession {
            get {
                return ResourceManager.GetString("DeathsOverSession", resourceCulture);
            }
        }
        
        public static string DeathStreak {
            get {
                return ResourceManager.GetString("DeathStreak", resourceCulture);
            }
        }
        
        public static string DebitAmount {
            get {
                return ResourceManager.GetString("DebitAmount", resourceCulture);
            }
        }
        
        public static string DebitAmountExceedsGiftCardCurrentBalance {
            get {
                return ResourceManager.GetString("DebitAmountExceedsGiftCardCurrentBalance", resourceCulture);
            }
        }
        
        public static string DebitAmountMustBePositive {
            get {
                return ResourceManager.GetString("DebitAmountMustBePositive", resourceCulture);
            }
        }
        
        public static string December {
            get {
                return ResourceManager.GetString("December", resourceCulture);
            }
        }
        
        public static string Declined {
            get {
                return ResourceManager.GetString("Declined", resourceCulture);
            }
        }
        
        public static string DeclinedVerboseMessage {
            get {
                return ResourceManager.GetString("DeclinedVerboseMessage", resourceCulture);
            }
        }
        
        public static string DefaultArmoryDeviceName {
            get {
                return ResourceManager.GetString("DefaultArmoryDeviceName", resourceCulture);
            }
        }
        
        public static string DefaultCulture {
            get {
                return ResourceManager.GetString("DefaultCulture", resourceCulture);
            }
        }
        
        public static string DefaultDuration {
            get {
                return ResourceManager.GetString("DefaultDuration", resourceCulture);
            }
        }
        
        public static string DefaultMatchName {
            get {
                return ResourceManager.GetString("DefaultMatchName", resourceCulture);
            }
        }
        
        public static string DefaultOperator {
            get {
                return ResourceManager.GetString("DefaultOperator", resourceCulture);
            }
        }
        
        public static string DefaultTargetName {
            get {
                return ResourceManager.GetString("DefaultTargetName", resourceCulture);
            }
        }
        
        public static string DefaultTicketCost {
            get {
                return ResourceManager.GetString("DefaultTicketCost", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DeleteRole {
            get {
                return ResourceManager.GetString("DeleteRole", resourceCulture);
            }
        }
        
        public static string DeleteSuccessful {
            get {
                return ResourceManager.GetString("DeleteSuccessful", resourceCulture);
            }
        }
        
        public static string DeleteTeam {
            get {
                return ResourceManager.GetString("DeleteTeam", resourceCulture);
            }
        }
        
        public static string Denied {
            get {
                return ResourceManager.GetString("Denied", resourceCulture);
            }
        }
        
        public static string Deny {
            get {
                return ResourceManager.GetString("Deny", resourceCulture);
            }
        }
        
        public static string Deposit {
            get {
                return ResourceManager.GetString("Deposit", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string Detailed {
            get {
                return ResourceManager.GetString("Detailed", resourceCulture);
            }
        }
        
        public static string DetailedHoursHtml {
            get {
                return ResourceManager.GetString("DetailedHoursHtml", resourceCulture);
            }
        }
        
        public static string DetailedView {
            get {
                return ResourceManager.GetString("DetailedView", resourceCulture);
            }
        }
        
        public static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        public static string DetonationFrequency {
            get {
                return ResourceManager.GetString("DetonationFrequency", resourceCulture);
            }
        }
        
        public static string DetonationTime {
            get {
                return ResourceManager.GetString("DetonationTime", resourceCulture);
            }
        }
        
        public static string Device {
            get {
                return ResourceManager.GetString("Device", resourceCulture);
            }
        }
        
        public static string DeviceAlreadyAssigned {
            get {
                return ResourceManager.GetString("DeviceAlreadyAssigned", resourceCulture);
            }
        }
        
        public static string DeviceAssigned {
            get {
                return ResourceManager.GetString("DeviceAssigned", resourceCulture);
            }
        }
        
        public static string DeviceConnectedFormat {
            get {
                return ResourceManager.GetString("DeviceConnectedFormat", resourceCulture);
            }
        }
        
        public static string DeviceConnectionFailedFormat {
            get {
                return ResourceManager.GetString("DeviceConnectionFailedFormat", resourceCulture);
            }
        }
        
        public static string DeviceConnectionLostFormat {
            get {
                return ResourceManager.GetString("DeviceConnectionLostFormat", resourceCulture);
            }
        }
        
        public static string DeviceDetected {
            get {
                return ResourceManager.GetString("DeviceDetected", resourceCulture);
            }
        }
        
        public static string DeviceDisconnectedFormat {
            get {
                return ResourceManager.GetString("DeviceDisconnectedFormat", resourceCulture);
            }
        }
        
        public static string DeviceEepromUpdate {
            get {
                return ResourceManager.GetString("DeviceEepromUpdate", resourceCulture);
            }
        }
        
        public static string DeviceEntersGame {
            get {
                return ResourceManager.GetString("DeviceEntersGame", resourceCulture);
            }
        }
        
        public static string DeviceId {
            get {
                return ResourceManager.GetString("DeviceId", resourceCulture);
            }
        }
        
        public static string DeviceLowBatteryWarning {
            get {
                return ResourceManager.GetString("DeviceLowBatteryWarning", resourceCulture);
            }
        }
        
        public static string DeviceNotFound {
            get {
                return ResourceManager.GetString("DeviceNotFound", resourceCulture);
            }
        }
        
        public static string DeviceNotIdentifiedError {
            get {
                return ResourceManager.GetString("DeviceNotIdentifiedError", resourceCulture);
            }
        }
        
        public static string Devices {
            get {
                return ResourceManager.GetString("Devices", resourceCulture);
            }
        }
        
        public static string DeviceSettings {
            get {
                return ResourceManager.GetString("DeviceSettings", resourceCulture);
            }
        }
        
        public static string DeviceSyncedFormat {
            get {
                return ResourceManager.GetString("DeviceSyncedFormat", resourceCulture);
            }
        }
        
        public static string DeviceType {
            get {
                return ResourceManager.GetString("DeviceType", resourceCulture);
            }
        }
        
        public static string Difficulty {
            get {
                return ResourceManager.GetString("Difficulty", resourceCulture);
            }
        }
        
        public static string Disable {
            get {
                return ResourceManager.GetString("Disable", resourceCulture);
            }
        }
        
        public static string Disabled {
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }
        
        public static string DisableWaiver {
            get {
                return ResourceManager.GetString("DisableWaiver", resourceCulture);
            }
        }
        
        public static string Discount {
            get {
                return ResourceManager.GetString("Discount", resourceCulture);
            }
        }
        
        public static string DiscountCreatedSuccessfully {
            get {
                return ResourceManager.GetString("DiscountCreatedSuccessfully", resourceCulture);
            }
        }
        
        public static string Discounted {
            get {
                return ResourceManager.GetString("Discounted", resourceCulture);
            }
        }
        
        public static string DiscountId {
            get {
                return ResourceManager.GetString("DiscountId", resourceCulture);
            }
        }
        
        public static string DiscountInvalid {
            get {
                return ResourceManager.GetString("DiscountInvalid", resourceCulture);
            }
        }
        
        public static string DiscountLists {
            get {
                return ResourceManager.GetString("DiscountLists", resourceCulture);
            }
        }
        
        public static string DiscountManager {
            get {
                return ResourceManager.GetString("DiscountManager", resourceCulture);
            }
        }
        
        public static string Discounts {
            get {
                return ResourceManager.GetString("Discounts", resourceCulture);
            }
        }
        
        public static string DiscountUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("DiscountUpdatedSuccessfully", resourceCulture);
            }
        }
        
        public static string DisplayCurrentModeDescriptionFormat {
            get {
                return ResourceManager.GetString("DisplayCurrentModeDescriptionFormat", resourceCulture);
            }
        }
        
        public static string DisplayFakeHeartRate {
            get {
                return ResourceManager.GetString("DisplayFakeHeartRate", resourceCulture);
            }
        }
        
        public static string DisplayName {
            get {
                return ResourceManager.GetString("DisplayName", resourceCulture);
            }
        }
        
        public static string DistanceCombatServiceDetail {
            get {
                return ResourceManager.GetString("DistanceCombatServiceDetail", resourceCulture);
            }
        }
        
        public static string DistanceDemographics {
            get {
                return ResourceManager.GetString("DistanceDemographics", resourceCulture);
            }
        }
        
        public static string Dollars {
            get {
                return ResourceManager.GetString("Dollars", resourceCulture);
            }
        }
        
        public static string DomesticThreat {
            get {
                return ResourceManager.GetString("DomesticThreat", resourceCulture);
            }
        }
        
        public static string DomesticThreatBoomDescription {
            get {
                return ResourceManager.GetString("DomesticThreatBoomDescription", resourceCulture);
            }
        }
        
        public static string DomesticThreatBoomTitle {
            get {
                return ResourceManager.GetString("DomesticThreatBoomTitle", resourceCulture);
            }
        }
        
        public static string DomesticThreatDefusedDescription {
            get {
                return ResourceManager.GetString("DomesticThreatDefusedDescription", resourceCulture);
            }
        }
        
        public static string DomesticThreatDefusedTitle {
            get {
                return ResourceManager.GetString("DomesticThreatDefusedTitle", resourceCulture);
            }
        }
        
        public static string DomesticThreatDescription {
            get {
                return ResourceManager.GetString("DomesticThreatDescription", resourceCulture);
            }
        }
        
        public static string DomesticThreatMvpDescription {
            get {
                return ResourceManager.GetString("DomesticThreatMvpDescription", resourceCulture);
            }
        }
        
        public static string DomesticThreatMvpTitle {
            get {
                return ResourceManager.GetString("DomesticThreatMvpTitle", resourceCulture);
            }
        }
        
        public static string DomesticThreatVeteranDescription {
            get {
                return ResourceManager.GetString("DomesticThreatVeteranDescription", resourceCulture);
            }
        }
        
        public static string DomesticThreatVeteranTitle {
            get {
                return ResourceManager.GetString("DomesticThreatVeteranTitle", resourceCulture);
            }
        }
        
        public static string DomesticThreatVictoryDescription {
            get {
                return ResourceManager.GetString("DomesticThreatVictoryDescription", resourceCulture);
            }
        }
        
        public static string DomesticThreatVictoryTitle {
            get {
                return ResourceManager.GetString("DomesticThreatVictoryTitle", resourceCulture);
            }
        }
        
        public static string Dominated {
            get {
                return ResourceManager.GetString("Dominated", resourceCulture);
            }
        }
        
        public static string DominatedPlayers {
            get {
                return ResourceManager.GetString("DominatedPlayers", resourceCulture);
            }
        }
        
        public static string Domination {
            get {
                return ResourceManager.GetString("Domination", resourceCulture);
            }
        }
        
        public static string DominationBox {
            get {
                return ResourceManager.GetString("DominationBox", resourceCulture);
            }
        }
        
        public static string DominationBoxTakenMessage {
            get {
                return ResourceManager.GetString("DominationBoxTakenMessage", resourceCulture);
            }
        }
        
        public static string DominationBoxTakeoverMessage {
            get {
                return ResourceManager.GetString("DominationBoxTakeoverMessage", resourceCulture);
            }
        }
        
        public static string DominationDescription {
            get {
                return ResourceManager.GetString("DominationDescription", resourceCulture);
            }
        }
        
        public static string DominationDominateThisDescription {
            get {
                return ResourceManager.GetString("DominationDominateThisDescription", resourceCulture);
            }
        }
        
        public static string DominationDominateThisTitle {
            get {
                return ResourceManager.GetString("DominationDominateThisTitle", resourceCulture);
            }
        }
        
        public static string DominationMissionDraveZoDescription {
            get {
                return ResourceManager.GetString("DominationMissionDraveZoDescription", resourceCulture);
            }
        }
        
        public static string DominationMvpDescription {
            get {
                return ResourceManager.GetString("DominationMvpDescription", resourceCulture);
            }
        }
        
        public static string DominationMvpTitle {
            get {
                return ResourceManager.GetString("DominationMvpTitle", resourceCulture);
            }
        }
        
        public static string DominationTakeover {
            get {
                return ResourceManager.GetString("DominationTakeover", resourceCulture);
            }
        }
        
        public static string DominationTakeovers {
            get {
                return ResourceManager.GetString("DominationTakeovers", resourceCulture);
            }
        }
        
        public static string DominationTotalDominationDescription {
            get {
                return ResourceManager.GetString("DominationTotalDominationDescription", resourceCulture);
            }
        }
        
        public static string DominationTotalDominationTitle {
            get {
                return ResourceManager.GetString("DominationTotalDominationTitle", resourceCulture);
            }
        }
        
        public static string DominationTubeActivated {
            get {
                return ResourceManager.GetString("DominationTubeActivated", resourceCulture);
            }
        }
        
        public static string DominationTubeDeactivated {
            get {
                return ResourceManager.GetString("DominationTubeDeactivated", resourceCulture);
            }
        }
        
        public static string DominationTubeTwoThirds {
            get {
                return ResourceManager.GetString("DominationTubeTwoThirds", resourceCulture);
            }
        }
        
        public static string DominationVeteranDescription {
            get {
                return ResourceManager.GetString("DominationVeteranDescription", resourceCulture);
            }
        }
        
        public static string DominationVeteranTitle {
            get {
                return ResourceManager.GetString("DominationVeteranTitle", resourceCulture);
            }
        }
        
        public static string DominationVictoryDescription {
            get {
                return ResourceManager.GetString("DominationVictoryDescription", resourceCulture);
            }
        }
        
        public static string DominationVictoryTitle {
            get {
                return ResourceManager.GetString("DominationVictoryTitle", resourceCulture);
            }
        }
        
        public static string DominatorManual {
            get {
                return ResourceManager.GetString("DominatorManual", resourceCulture);
            }
        }
        
        public static string Done {
            get {
                return ResourceManager.GetString("Done", resourceCulture);
            }
        }
        
        public static string DoNotUnplug {
            get {
                return ResourceManager.GetString("DoNotUnplug", resourceCulture);
            }
        }
        
        public static string Downgrade {
            get {
                return ResourceManager.GetString("Downgrade", resourceCulture);
            }
        }
        
        public static string DowngradeDisplayString {
            get {
                return ResourceManager.GetString("DowngradeDisplayString", resourceCulture);
            }
        }
        
        public static string DownloadCsv {
            get {
                return ResourceManager.GetString("DownloadCsv", resourceCulture);
            }
        }
        
        public static string DownloadingDeviceIds {
            get {
                return ResourceManager.GetString("DownloadingDeviceIds", resourceCulture);
            }
        }
        
        public static string DownloadingFileInformation {
            get {
                return ResourceManager.GetString("DownloadingFileInformation", resourceCulture);
            }
        }
        
        public static string DownloadingFiles {
            get {
                return ResourceManager.GetString("DownloadingFiles", resourceCulture);
            }
        }
        
        public static string DownloadingProductInformation {
            get {
                return ResourceManager.GetString("DownloadingProductInformation", resourceCulture);
            }
        }
        
        public static string DoYouWishToContinue {
            get {
                return ResourceManager.GetString("DoYouWishToContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drave Zo.
        /// </summary>
        public static string DraveZo {
            get {
                return ResourceManager.GetString("DraveZo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drave Zo Game Mode Description.
        /// </summary>
        public static string DraveZoGameModeDescription {
            get {
                return ResourceManager.GetString("DraveZoGameModeDescription", resourceCulture);
            }
        }
        
        public static string Drawer {
            get {
                return ResourceManager.GetString("Drawer", resourceCulture);
            }
        }
    }
}
