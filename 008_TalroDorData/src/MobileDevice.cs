using System;
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Data
{
    /// <summary>
    /// A phone that has connected to the venue (table dbo.MobileDevices), found again by PhoneId.
    /// </summary>
    public class MobileDevice
    {
        public MobileDevice()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        public Guid Id { get; set; }
        public string PhoneId { get; set; }
        public MobileDeviceAcceptedStatus Status { get; set; }
        public int? Height { get; set; }
        public int? Width { get; set; }
        public int? Dpi { get; set; }

        /// <summary>
        /// Whether a phone that is neither online nor assigned may connect: only one accepted once or always.
        /// </summary>
        public bool ProcessConnection()
        {
            return Status == MobileDeviceAcceptedStatus.Once || Status == MobileDeviceAcceptedStatus.Always;
        }
    }
}
