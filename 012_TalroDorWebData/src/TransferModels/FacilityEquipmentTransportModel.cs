/*
 * Pairs a unique address string with a 16-bit local id for one piece of facility equipment.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class FacilityEquipmentTransportModel
    {
        public string UniqueAddress { get; set; }

        public Int16 LocalId { get; set; }
    }
}
