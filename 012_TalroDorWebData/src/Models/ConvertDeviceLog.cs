/*
 * One log entry under a device conversion request. It records the Zigbee address converted, the
 * device type before and after, and the time, which the constructor sets to the current UTC time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class ConvertDeviceLog
    {
        public ConvertDeviceLog()
        {
            Id = Guid.NewGuid();
            DateTime = DateTime.UtcNow;
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public ConvertDeviceRequest ConvertDeviceRequest { get; set; }

        [ForeignKey("ConvertDeviceRequest")]
        public Guid ConvertDeviceRequestId { get; set; }

        public DateTime DateTime { get; set; }

        public DeviceType FromDeviceType { get; set; }

        public DeviceType ToDeviceType { get; set; }

        public String ZigbeeAddress { get; set; }
    }
}
