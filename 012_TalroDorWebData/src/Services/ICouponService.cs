namespace TalroDor.Web.Data.Services
{
    using TalroDor.Web.Data.Models;
    using TalroDor.Web.Data.TransferModels;

    using System;
    using System.Collections.Generic;



    /// <summary>
    /// Coupon lookup, validation and redemption. Redeem codes are resolved per company, so the same
    /// code can exist under different companies.
    /// </summary>
    public interface ICouponService
    {
        /// <summary>
        /// Checks that the coupon group is specific or that we haven't already
        /// reached the maximum number of redemptions for the coupon's coupon group.
        /// </summary>
        bool CanAddCoupon(Coupon coupon);

        /// <summary>
        /// Find a coupon by redeem code.
        /// </summary>
        Coupon FindCouponByRedeemCode(string code, Guid companyId);

        /// <summary>
        /// Find a coupon based on the redeem code entered 
        /// </summary>
        ApplyCouponResultTransportModel FindCouponValidFacilityCouponByRedeemCode(CostDetailsModel costDetailsModel);
        
        /// <summary>
        /// Find a coupon based on the redeem code entered 
        /// </summary>
        ApplyCouponResultTransportModel FindCouponValidFacilityCouponByRedeemCode(VerifyCouponViewModel model);

        /// <summary>
        /// Find coupons based on the redeem codes entered
        /// </summary>
        IEnumerable<ApplyCouponResultTransportModel> FindCouponValidFacilityCouponByRedeemCodes(CostDetailsModel costDetailsModel);

        /// <summary>
        /// Retrieve a coupon by its id.
        /// </summary>
        Coupon GetCouponById(Guid id);

        /// <summary>
        /// The isAdmin and companyId arguments scope which codes the user may see, the same way as
        /// in LoadCouponGroups.
        /// </summary>
        IEnumerable<string> GetCouponCodes(int userId, bool isAdmin, Guid? companyId);

        /// <summary>
        /// Gets the coupon group for the passed id
        /// </summary>
        CouponGroup GetCouponGroupById(Guid id);

        /// <summary>
        /// itemCost is passed in so availability can be judged against the price of the item.
        /// </summary>
        IEnumerable<CouponAvailabilityTransportModel> GetCoupons(Guid facilityId, List<string> redeemCodes, List<int> playerIds, decimal itemCost);

        CouponStatisticsTransferModel GetCouponStatisticsTransferModelForCouponGroup(CouponGroup couponGroup);

        /// <summary>
        /// Gets a user.
        /// </summary>
        User GetUser(int userId);

        /// <summary>
        /// Loads coupon groups according to the userid and admin and company flags
        /// </summary>
        CouponGroup[] LoadCouponGroups(int userId, bool isAdmin, Guid? companyId, Guid? facilityId);

        /// <summary>
        /// Takes the group entity, not its id, so the caller must have loaded the group first.
        /// </summary>
        IEnumerable<Coupon> LoadCouponsForCouponGroup(CouponGroup couponGroup);

        /// <summary>
        /// Redeem coupon
        /// </summary>
        void RedeemCouponCreateOrder(Guid couponId, Guid facilityId, int userId);
        /// <summary>
        /// Records redemption against an order item that already exists, whereas
        /// RedeemCouponCreateOrder creates the order itself. discountAmount is the amount actually
        /// applied.
        /// </summary>
        void RedeemCoupon(Guid couponId, Guid orderItemId, int userId, decimal discountAmount);

        /// <summary>
        /// Insert or update coupon
        /// </summary>
        void SaveCoupon(Coupon coupon);

        /// <summary>
        /// Save coupon group
        /// </summary>
        void SaveCouponGroup(CouponGroup couponGroup, int userId, bool isAdmin, bool isCompanyOverseer, Guid? companyId, IEnumerable<Guid> facilityIds, IEnumerable<Guid> userFacilityIds);

        /// <summary>
        /// Inserts a series of coupons
        /// </summary>
        void SaveCoupons(IEnumerable<Coupon> newCoupons);

        /// <summary>
        /// Search coupons by group and code
        /// </summary>
        List<Coupon> Search(Guid couponGroupId, string searchCode);
    }

}
