/*
 * A facility's request for device conversions, with a status, a time, comments and an issued
 * allowance. Each log added to it uses one unit, and the remaining count is derived from the logs
 * rather than stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class ConvertDeviceRequest
    {
        private const Int32 DefaultAmountIssued = 10;

        public ConvertDeviceRequest()
        {
            Id = Guid.NewGuid();
            // The log collection starts empty, so a new request has AmountUsed 0 and
            // AmountRemaining equal to the default allowance of 10.
            ConvertDeviceLogs = new System.Collections.ObjectModel.Collection<ConvertDeviceLog>();
            AmountIssued = DefaultAmountIssued;
        }

        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }

        public virtual Facility Facility { get; set; }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public ConvertDeviceRequestStatus ConvertDeviceRequestStatus { get; set; }

        public DateTime DateTime { get; set; }

        public Int32 AmountIssued { get; set; }

        public Int32 AmountUsed 
        { get
            {
                return ConvertDeviceLogs.Count;
            }
        }

        public String Comments { get; set; }

        public virtual ICollection<ConvertDeviceLog> ConvertDeviceLogs { get; set; }

        public Int32 AmountRemaining
        {
            get
            {
                // Clamped at zero: with 10 issued and 3 logs it returns 7, while 12 logs give 0
                // rather than -2.
                if (AmountIssued <= AmountUsed)
                {
                    return 0;
                }
                else
                {
                    return AmountIssued - AmountUsed;
                }
            }
        }
    }
}
