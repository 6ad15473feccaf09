/*
 * Entity for a facility's automatic email rule. It holds the rule's type and cancel flags, a send
 * offset, optional mail and SMS templates with their own SMS offset, coupon settings to attach,
 * and a soft-delete flag.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models;

public class AutomaticEmail
{
    public const int MaxDaysBeforeBirthdays = 180;

    [Key]
    [ScaffoldColumn(false)]
    public Guid Id { get; set; }

    [ForeignKey("Owner")]
    public int OwnerId { get; set; }

    public User Owner { get; set; }

    [ForeignKey("Facility")]
    public Guid FacilityId { get; set; }

    public virtual Facility Facility { get; set; }

    public AutomaticEmailType AutomaticEmailType { get; set; }

    public AutomaticEmailCancelFlags AutomaticEmailCancelFlags { get; set; }

    public double TimeUnit { get; set; }

    public TimeUnitType TimeUnitType { get; set; }

    /// <summary>
    /// Normalises the offset to signed minutes. Minutes pass through, and any other unit is treated
    /// as days: 2 days gives 2 × 24 × 60 = 2880. BeforeBirthday rules are negated, so the same 2
    /// days yields -2880.
    /// </summary>
    public double TimeUnitAsMinutes
    {
        get
        {
            return ((TimeUnitType == TimeUnitType.Minutes ? TimeUnit : TimeUnit * 24 * 60) *
                    (AutomaticEmailType == AutomaticEmailType.BeforeBirthday ? -1 : 1));
        }
    }

    [ForeignKey("MailTemplate")]
    public Guid? MailTemplateId { get; set; }

    public MailTemplate MailTemplate { get; set; }


    [ForeignKey("SmsTemplate")]
    public Guid? SmsTemplateId { get; set; }

    public SmsTemplate SmsTemplate { get; set; }

    public double SmsOffsetUnit { get; set; }

    public TimeUnitType SmsOffsetUnitType { get; set; }


    public CouponType CouponType { get; set; }

    public int CouponAmount { get; set; }

    public int CouponExpireDays { get; set; }

    public bool IsDeleted { get; set; }
}
