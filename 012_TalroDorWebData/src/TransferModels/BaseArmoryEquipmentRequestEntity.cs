/*
 * Shared base for request groups and devices, holding the BarracksId and last-updated time. Both
 * are fixed at construction by private setters.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public abstract class BaseArmoryEquipmentRequestEntity
    {
        protected BaseArmoryEquipmentRequestEntity(Guid barracksId, DateTime lastUpdated)
        {
            BarracksId = barracksId;
            LastUpdated = lastUpdated;
        }
        
        public Guid BarracksId { get; private set; }
        public DateTime LastUpdated { get; private set; }
    }
}
