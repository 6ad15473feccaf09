/*
 * Snapshot of coupon counts and the latest redemption time, set once in the constructor; a null
 * time means no redemption is recorded. The properties have private setters, so readers cannot
 * change the figures.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class CouponStatisticsTransferModel
    {
        public CouponStatisticsTransferModel(int numberOfCouponCodes, int numberOfCouponsRemaining, int numberOfCouponsIssued, DateTime? lastCouponRedeemedDateTime)
        {
            NumberOfCouponCodes = numberOfCouponCodes;
            NumberOfCouponsRemaining = numberOfCouponsRemaining;
            NumberOfCouponsIssued = numberOfCouponsIssued;
            LastCouponRedeemedDateTime = lastCouponRedeemedDateTime;
        }

        public DateTime? LastCouponRedeemedDateTime { get; private set; }

        public int NumberOfCouponCodes { get; private set; }

        public int NumberOfCouponsIssued { get; private set; }

        public int NumberOfCouponsRemaining { get; private set; }
    }
}
