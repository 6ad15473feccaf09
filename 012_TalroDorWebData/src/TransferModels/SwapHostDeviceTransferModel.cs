/*
 * Request data for moving a facility session from its current host address to a new device with a
 * name and type id.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class SwapHostDeviceTransferModel
    {
        public Guid FacilitySessionId { get; set; }

        public string CurrentHostAddress { get; set; }

        public string NewHostAddress { get; set; }

        public string NewDeviceName { get; set; }

        public short NewDeviceTypeId { get; set; }
    }
}
