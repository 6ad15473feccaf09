/*
 * A single device entry in an equipment request, holding just the id and timestamp from its base.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryEquipmentRequestDevice :BaseArmoryEquipmentRequestEntity
    {
        public ArmoryEquipmentRequestDevice(Guid barracksId, DateTime lastUpdated) : base(barracksId, lastUpdated) { }
    }
}
