/*
 * Identifies a device to delete by its BarracksId and when the deletion happened.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryTaskDeleteLocationTransportModel
    {
        public ArmoryTaskDeleteLocationTransportModel() { }

        public ArmoryTaskDeleteLocationTransportModel(Guid barracksId, DateTime occurredDateTime)
        {
            BarracksId = barracksId;
            OccurredDateTime = occurredDateTime;
        }

        public Guid BarracksId { get; set; }
        public DateTime OccurredDateTime { get; set; }
    }
}
