/*
 * Declares the asynchronous client contract for the web back end, grouped by area: login, facility
 * sessions and reservations, match uploads, armory tasks, equipment, point-of-sale orders, shifts
 * and cash handling, gift cards, show and mission cards, and unranked sessions. Every method
 * returns a Task, so callers await each result. Writes mostly yield a bool, while reads yield
 * transport models, domain models or collections of them. Login state shows through
 * HasLoginCredentials and the SuccessfulLogin event rather than through any method parameter.
 */
namespace TalroDor.Web.Data.Client
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using TalroDor.Common.Interfaces;
    using TalroDor.Web.Data.Models;
    using TalroDor.Web.Data.TransferModels;
    using PelbeNo.Common;
    using PelbeNo.Common.Enums;

    public interface IWebApiService
    {
        /// <summary>
        /// The only synchronous member; it can be read without awaiting anything.
        /// </summary>
        bool HasLoginCredentials { get; }
        /// <summary>
        /// Yields only a bool, while LoginAndGetLicenseDetails takes the same pair and yields a
        /// LoginTransportModel.
        /// </summary>
        Task<bool> Login(string username, string password);
        /// <summary>
        /// Takes no arguments, unlike Login.
        /// </summary>
        Task<bool> VerifyLogin();

        /// <summary>
        /// A plain EventHandler, so subscribers receive no login details in the event arguments.
        /// </summary>
        event EventHandler SuccessfulLogin;

        /// <summary>
        /// One overload takes only the session modes, and the other also takes a start and end
        /// time.
        /// </summary>
        Task<IEnumerable<FacilitySessionDayTransportModel>>         GetFacilitySessions(SessionMode sessionModes);
        Task<IEnumerable<FacilitySessionDayTransportModel>>         GetFacilitySessions(
            SessionMode sessionModes, DateTime startDateTime, DateTime endDateTime);
        /// <summary>
        /// Reservation, code, detail and day lookups all key on a session id plus a session date
        /// that the parameter names mark as UTC.
        /// </summary>
        Task<IEnumerable<FacilitySessionReservationTransportModel>> GetFacilitySessionReservations(Guid facilitySessionId, DateTime utcSessionDate, SessionMode sessionMode);
        Task<IEnumerable<ReservationCode>>                           GetFacilitySessionReservationCodes(Guid facilitySessionId, DateTime utcSessionDate);
        Task<FacilitySessionDetailTransportModel>                    GetFacilitySessionDetails(Guid facilitySessionId, DateTime utcSessionDate, SessionMode sessionMode);
        Task<FacilitySessionDayTransportModel>                      GetFacilitySessionDay(Guid facilitySessionId, DateTime utcSessionDate);
        /// <summary>
        /// Records an order status and a payment source against one reservation id.
        /// </summary>
        Task<bool>                                                  PostReservationAsPaid(Guid facilitySessionReservationId, OrderStatus orderStatus,
                                                                        TransactionPaymentSource transactionPaymentSource);

        Task<bool>                      PostFacilitySession(FacilitySessionDayTransportModel model);
        Task<bool>                      PostFacilitySessionDetails(FacilitySessionDetailTransportModel model);
        Task<bool>                      DeleteReservation(Guid facilitySessionReservationId);
        Task<bool>                      ToggleHandicap(Guid facilitySessionReservationId, bool hasHandicap);
        Task<bool>                      ToggleSmgEasyReload(Guid facilitySessionReservationId, bool hasSmgEasyReload);
        /// <summary>
        /// The addresses and device name are strings, and the device type is a short rather than an
        /// enum.
        /// </summary>
        Task<bool>                      PostSwapHostDevice(Guid sessionId, string oldHostAddress, string newHostAddress, string newDeviceName, short newDeviceTypeId);
        /// <summary>
        /// Ranked and unranked matches upload through separate methods with their own model types.
        /// </summary>
        Task<bool>                      PostMatchUpload(Match match);
        Task<bool>                      PostUnrankedMatchUpload(UnrankedMatch match);
        /// <summary>
        /// Takes no parameters, so in this contract the modifier is not tied to a player or
        /// session.
        /// </summary>
        Task<decimal>                   GetExperienceModifier();
        /// <summary>
        /// Keyed like the reservation lookups, but its date parameter name does not say UTC.
        /// </summary>
        Task<IEnumerable<PlayerSkillResponse>> GetUpdatedPlayerSkills(Guid facilitySessionId, DateTime sessionDate);
        Task<LoginTransportModel>       LoginAndGetLicenseDetails(string username, string password);
        /// <summary>
        /// Returns raw image bytes for an int player id, while most ids here are Guids.
        /// </summary>
        Task<byte[]>                    GetPlayerPicture(int id);
        /// <summary>
        /// The three conversion calls share ConvertDeviceResponse, and only LogConversion takes
        /// input.
        /// </summary>
        Task<ConvertDeviceResponse>     GetConvertDeviceRequest();
        Task<ConvertDeviceResponse>     SendConvertDeviceRequest();
        Task<ConvertDeviceResponse>     LogConversion(ConvertDeviceMessage convertDeviceMessage);

        /// <summary>
        /// Takes a batch of request groups and returns one combined response.
        /// </summary>
        Task<ArmoryEquipmentResponse>   GetArmoryEquipmentResponse(IEnumerable<ArmoryEquipmentRequestGroup> armoryEquipmentRequestGroups);

        /// <summary>
        /// Add and delete location share a response type, as do the three group calls; the add
        /// argument is named findDeviceRequest.
        /// </summary>
        Task<ArmoryTaskLocationResponseTransportModel> ArmoryTaskAddLocation(ArmoryTaskAddLocationTransportModel findDeviceRequest);
        Task<ArmoryTaskLocationResponseTransportModel> ArmoryTaskDeleteLocation(ArmoryTaskDeleteLocationTransportModel armoryTaskDeleteLocationTransportModel);
        Task<ArmoryTaskClientUpdateResponseTransportModel> ArmoryTaskClientUpdate(ArmoryTaskClientUpdateTransportModel armoryTaskClientUpdateTransportModel);
        Task<ArmoryTaskGroupResponseTransportModel> ArmoryTaskAddGroup(ArmoryTaskAddGroupTransportModel armoryTaskAddGroupTransportModel);
        Task<ArmoryTaskGroupResponseTransportModel> ArmoryTaskUpdateGroup(ArmoryTaskGroupUpdateTransportModel armoryTaskGroupUpdateTransportModel);
        Task<ArmoryTaskGroupResponseTransportModel> ArmoryTaskDeleteGroup(ArmoryTaskDeleteGroupTransportModel armoryTaskDeleteGroupTransportModel);

        Task<IEnumerable<PatchReleaseTransportModel>>   GetPatchNotes(DeviceType deviceType);
        /// <summary>
        /// Looks up one equipment record by facility, device type and infrared address string.
        /// </summary>
        Task<FacilityEquipmentTransportModel>             GetFacilityEquipmentLocalId(Guid facilityId, DeviceType deviceType, string infraredAddress);
        Task<IEnumerable<InventoryItemTransportModel>>  GetInventoryItems();
        Task<IEnumerable<InventoryCategoryTransportModel>>  GetInventoryCategories();

        /// <summary>
        /// Takes no facility id, unlike GetEmployeeAccounts and GetFacilityEquipmentLocalId.
        /// </summary>
        Task<Facility>                                  GetFacility();

        Task<IEnumerable<OrderTransportModel>>          GetOrders(DateTime dateTime);
        Task<IEnumerable<DiscountTransportModel>>       GetDiscounts();
        Task<ChangeFund>                                GetLatestChangeFund();
        Task<bool>                                      PostChangeFund(ChangeFund changeFund);

        /// <summary>
        /// The overloads fetch one order by int order number or by Guid id.
        /// </summary>
        Task<OrderTransportModel>                       GetOrder(int orderNumber);
        Task<OrderTransportModel>                       GetOrder(Guid orderId);
        Task<GiftCard>                                  GetGiftCard(Guid id);
        /// <summary>
        /// Keyed by the redeem code string, whereas GetGiftCard takes the card's Guid.
        /// </summary>
        Task<GiftCardTransportModel>                    GetVerifyGiftCardResult(string redeemCode);
        Task<IEnumerable<BreakingNewsArticle>>          GetBreakingNewsArticles();
        /// <summary>
        /// Order, refund and both PIN requests share PosOrderResultTransportModel as their result.
        /// </summary>
        Task<PosOrderResultTransportModel>              PostPosOrder(OrderTransportModel order);
        Task<PosOrderResultTransportModel>              PostRefundOrder(RefundRequest refundRequest);
        /// <summary>
        /// The manager variant takes only the PIN, while the user variant also takes the user id.
        /// </summary>
        Task<PosOrderResultTransportModel>              PostManagerPinRequest(string pin);
        Task<PosOrderResultTransportModel>              PostUserPinRequest(string pin, int userId);
        Task<ApplyCouponResultTransportModel>           PostCouponTest(VerifyCouponViewModel model);
        /// <summary>
        /// Returns session-day models, the same type GetFacilitySessions yields, for one UTC date.
        /// </summary>
        Task<IEnumerable<FacilitySessionDayTransportModel>> GetUnpaidFacilitySessionReservations(DateTime utcDate);

        Task<bool>                      EmailOrderReceipt(EmailOrderReceiptTransportModel model);
        Task<IEnumerable<UserTransportModel>> GetEmployeeAccounts(Guid facilityId);
        /// <summary>
        /// Both shift lookups are per facility computer: one for the active shift, one for the
        /// last.
        /// </summary>
        Task<Shift>                           GetActiveShift(Guid facilityComputerId);
        Task<Shift>                           GetLastShift(Guid facilityComputerId);
        Task<bool>                            PostShift(Shift model);
        /// <summary>
        /// Unlike PostShift, yields the SafeDrop model rather than a bool.
        /// </summary>
        Task<SafeDrop>                        PostSafeDrop(SafeDrop model);
        /// <summary>
        /// A nullable decimal, so the contract allows no total to come back.
        /// </summary>
        Task<decimal?>                        GetShiftExpectedCashTotal(Guid shiftId, Guid facilityComputerId);
        Task<IEnumerable<Shift>>              GetBankDepositReadyShifts();

        Task<bool>                            PostBankDeposit(BankDepositTransportModel model);

        Task<GiftCardPurchaseResponseTransportModel>    PostGiftCardPurchaseRequest(GiftCardPurchaseRequestTransportModel purchaseRequest);
        Task<bool>                                      PostGiftCardRedeemCode(Guid giftCardId, string redeemCode);
        Task<IEnumerable<GiftCard>>                     GetGiftCardsToAssign(bool loadCompletedFromToday);

        Task<bool>                                      PostShowsUpload(IEnumerable<Show> shows);
        Task<IEnumerable<Show>>                         GetShows();
        Task<IEnumerable<MissionCard>>                  GetMissionCards();
        Task<IEnumerable<FacilityField>>                GetFacilityFields();
        Task<bool>                                      PostMissionCard(MissionCard missionCard);
        Task<bool>                                      PostShowCard(ShowCard showCard);
        Task<bool>                                      DeleteMissionCard(Guid cardId);
        Task<bool>                                      DeleteShowCard(Guid cardId);
        Task<IEnumerable<ShowCard>>                     GetShowCards();
        /// <summary>
        /// Keyed like GetShiftExpectedCashTotal and likewise nullable.
        /// </summary>
        Task<decimal?>                                  GetSafeDropCurrentCash(Guid shiftId, Guid facilityComputerId);
        
        /// <summary>
        /// Uses the settings type from TalroDor.Common.Services, named in full.
        /// </summary>
        Task<bool>                                      UpdateFacilityComputer(TalroDor.Common.Services.FacilityComputerSettings facilityComputer);
        Task<BankDeposit>                               GetLastBankDeposit();
        Task<SafeDrop>                                  GetLastSafeDrop(Guid facilityComputerId);


        Task<bool> UpdateMembershipCreditCard(int playerId, PosTransactionTransportModel creditCard);
        /// <summary>
        /// Takes and returns the same types as PostPosOrder.
        /// </summary>
        Task<PosOrderResultTransportModel> PostPosCompletePartialOrder(OrderTransportModel order);
        /// <summary>
        /// The overloads cover all unranked sessions or only those on one session date.
        /// </summary>
        Task<IEnumerable<UnrankedSession>> GetUnrankedSessions();
        Task<IEnumerable<UnrankedSession>> GetUnrankedSessions(DateTime sessionDate);
        Task<UnrankedSession>              GetUnrankedSessionDetails(Guid id);
        Task<IEnumerable<UnrankedTemplate>> GetUnrankedTemplates();
        /// <summary>
        /// Keys equipment by a zigbee address string, and GetDisabledFacilityEquipment reads back
        /// the disabled set.
        /// </summary>
        Task<bool>                          ToggleEquipmentDisable(string zigbeeAddress);
        Task<IEnumerable<FacilityEquipmentTransportModel>>  GetDisabledFacilityEquipment();
        Task<bool>                          PostUnrankedSession(UnrankedSession unrankedSession);
        Task<bool>                          PostUnrankedSessionGroup(UnrankedSessionGroup unrankedSessionGroup);
        Task<bool>                          PostUnrankedTemplate(UnrankedTemplate unrankedTemplate);
        Task<bool>                          PostUnrankedSessionTeams(IEnumerable<UnrankedSessionTeam> unrankedTeams);
        Task<bool>                          DeleteUnrankedTemplate(Guid templateId);
        Task<bool>                          DeleteUnrankedSession(Guid sessionId);
        Task<GiftTicket>                    GetGiftTicket(Guid id);
        /// <summary>
        /// Takes the same parameter as IErrorService.UploadErrorReport, but is awaited and yields a
        /// bool instead of void.
        /// </summary>
        Task<bool>                          UploadErrorReport(IErrorReport report);
        
    }
}
