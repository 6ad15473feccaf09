/*
 * Describes an automatic email rule at a facility: its timing, mail and SMS templates, cancel
 * flags and the coupon it carries.
 */
using System;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IAutomaticEmail
    {
        Guid Id { get; set; }

        int OwnerId { get; set; }

        Guid FacilityId { get; set; }

        AutomaticEmailType AutomaticEmailType { get; set; }

        AutomaticEmailCancelFlags AutomaticEmailCancelFlags { get; set; }

        double TimeUnit { get; set; }

        TimeUnitType TimeUnitType { get; set; }

        /// <summary>
        /// Read-only minutes value; callers change the delay through TimeUnit and TimeUnitType, not
        /// through this property.
        /// </summary>
        double TimeUnitAsMinutes { get; }

        /// <summary>
        /// Both template ids are nullable, so a rule may have no mail template, no SMS template, or
        /// neither.
        /// </summary>
        Guid? MailTemplateId { get; set; }

        Guid? SmsTemplateId { get; set; }

        double SmsOffsetUnit { get; set; }

        TimeUnitType SmsOffsetUnitType { get; set; }

        CouponType CouponType { get; set; }

        int CouponAmount { get; set; }

        int CouponExpireDays { get; set; }

        bool IsDeleted { get; set; }
    }
}
